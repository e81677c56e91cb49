/*
 * A lazily created singleton that counts tickets up to 5, refilling one every 15 minutes. The
 * count and the reference times persist in ObscuredPrefs. Times are stored as time of day only, so
 * Setting measures elapsed time modulo one day. MinusLeftTime subtracts one second per call and
 * grants a ticket each time the countdown wraps.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// 티켓 시스템
/// </summary>
public class TicketData
{
    #region 객체 변수
    // 싱글턴
    static TicketData instance;
    // 최대 티켓 갯수
    readonly int maxTicketCount = 5;
    //최소 티켓 갯수
    readonly int ticketMin;
    //보유 티켓 갯수
    int ticket = 5;
    // 흐른 시간
    TimeSpan nowTime = new TimeSpan();
    // 이전 시간
    TimeSpan beforeTime = new TimeSpan();
    static readonly TimeSpan ticketTimeInterval = new TimeSpan(0, 15, 0);

    TimeSpan leftTime = ticketTimeInterval;
    #endregion

    #region 프로퍼티
    /// <summary>
    /// 싱글톤
    /// </summary>
    public static TicketData Instance
    {
        get
        {
            // On first access, the saved reference time and ticket count are loaded. The count
            // defaults to 5 when no key exists.
            if (instance == null)
            {
                instance = new TicketData();
                instance.LoadBeforeTime();
                instance.ticket = ObscuredPrefs.GetInt("Ticket", 5);

            }
            return instance;
        }
    }
    public int Ticket
    {
        get
        {
            return ticket;
        }
    }
    /// <summary>
    /// 목숨 리셋까지 시간
    /// </summary>
    public TimeSpan LeftTime
    {
        get
        {
            return leftTime;
        }
    }

    #endregion

    #region 메소드
    public void SaveNowTime()
    {
        nowTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        // 남은 시간은 이 시간부터 센다
        beforeTime = nowTime;


        ObscuredPrefs.SetInt("Ticket_Hour", nowTime.Hours);
        ObscuredPrefs.SetInt("Ticket_Minute", nowTime.Minutes);
        ObscuredPrefs.SetInt("Ticket_Second", nowTime.Seconds);

        ObscuredPrefs.Save();
    }
    public void LoadBeforeTime()
    {
        // Missing keys default to the current time, so a first launch counts zero elapsed time.
        beforeTime = new TimeSpan(ObscuredPrefs.GetInt("Ticket_Hour", DateTime.Now.Hour), ObscuredPrefs.GetInt("Ticket_Minute", DateTime.Now.Minute), ObscuredPrefs.GetInt("Ticket_Second", DateTime.Now.Second));
        ticket = ObscuredPrefs.GetInt("Ticket", 5);

    }
    public void LoadLeftTime()
    {
        // With nothing saved, the countdown starts at 5 minutes.
        leftTime = new TimeSpan(ObscuredPrefs.GetInt("Ticket_Hour_Left", 0), ObscuredPrefs.GetInt("Ticket_Minute_Left", 5), ObscuredPrefs.GetInt("Ticket_Second_Left", 0));
    }
    public void SaveLeftTime()
    {
        ObscuredPrefs.SetInt("Ticket_Hour_Left", leftTime.Hours);
        ObscuredPrefs.SetInt("Ticket_Minute_Left", leftTime.Minutes);
        ObscuredPrefs.SetInt("Ticket_Second_Left", leftTime.Seconds);
        // Also stamps now as beforeTime, so the countdown and its reference time are saved
        // together.
        SaveNowTime();


    }

    /// <summary>
    /// Example: before 10:00:00 and now 10:40:00 give 40 minutes elapsed. The loop grants two
    /// tickets, leaving 10 minutes. If leftTime was 5 minutes, the -1 case sets it to 15 - (10 - 5)
    /// = 10 minutes and grants a third ticket.
    /// </summary>
    public void Setting()
    {
        DateTime nowTimeMinusBeforeTime = DateTime.Now;
        nowTimeMinusBeforeTime -= beforeTime;
        Debug.Log(nowTimeMinusBeforeTime);
        TimeSpan divTime = new TimeSpan(nowTimeMinusBeforeTime.Hour, nowTimeMinusBeforeTime.Minute, nowTimeMinusBeforeTime.Second);
        bool isRefresh = false;
        // Strictly greater, so exactly 15 minutes falls through to the switch instead.
        while (TimeSpan.Compare(divTime, ticketTimeInterval) == 1)
        {
            isRefresh = true;
            divTime -= ticketTimeInterval;
            AddTicket(1, false);
        }

        switch (TimeSpan.Compare(leftTime, divTime))
        {
            case 1:
                leftTime -= divTime;
                break;
            case 0:
                leftTime -= divTime;
                break;
            case -1:

                leftTime = ticketTimeInterval - (divTime - leftTime);
                AddTicket(1, false);
                break;
        }
        beforeTime = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        SaveLeftTime();
    }


    /// <summary>
    /// At the cap, the countdown reads zero. Only minutes and seconds are compared. Example:
    /// 0:00:01 becomes 0:00:00, then resets to 15 minutes, grants a ticket and saves.
    /// </summary>
    public void MinusLeftTime()
    {
        if (ticket >= maxTicketCount)
        {
            leftTime = new TimeSpan(0, 0, 0);
            return;
        }
        if (leftTime.Minutes == 0 && leftTime.Seconds == 0)
        {
            leftTime = ticketTimeInterval;
            AddTicket(1, false);
            SaveLeftTime();
        }
        leftTime = leftTime.Add(new TimeSpan(0, 0, -1));
        if (leftTime.Minutes == 0 && leftTime.Seconds == 0)
        {
            leftTime = ticketTimeInterval;
            AddTicket(1, false);
            SaveLeftTime();
        }
    }

    #endregion
    /// <summary>
    /// 목숨
    /// </summary>
    /// <param name="_count"> 목숨 갯수</param>
    /// <param name="_isExturn">최대치를 넘어서도 추가할지 여부</param>
    public void AddTicket(int _count, bool _isExturn)
    {
        // With _isExturn false, adding stops at the cap of 5. With true, the count may exceed it.
        for (int i = 0; i < _count; i++)
        {
            if (ticket >= maxTicketCount && !_isExturn)
            {
                break;
            }
            ticket += 1;
        }

        ObscuredPrefs.SetInt("Ticket", ticket);
        ObscuredPrefs.Save();
    }
    public void MinusTicket()
    {
        // Spending from a full count starts a fresh 15-minute countdown.
        if (ticket >= maxTicketCount)
        {
            leftTime = ticketTimeInterval;
            SaveLeftTime();
        }

        Debug.Log("Ticket: " + ticket + "\n Left Time: " + leftTime);
        ticket -= 1;
        // The count is clamped so it never goes below zero.
        if (ticket < 0)
        {
            ticket = 0;
        }
        ObscuredPrefs.SetInt("Ticket", ticket);
        ObscuredPrefs.Save();
    }
    ~TicketData()
    {
        SaveNowTime();
    }
}
