/*
 * Describes one quest in serialized fields and turns its reward into pears or tickets, and into
 * display text in Korean or English.
 */
using UnityEngine;
using System;

[Serializable]
public class QuestData{
    //퀘스트 이름 (한국어 , 영어)
    public string questName;
    public string questName_e;
    //퀘스트 보상
    public E_QuestReward rewardType;
    /// <summary>
    /// Kept as text and parsed with int.Parse when the reward is granted, so a value that is not a
    /// whole number throws a FormatException.
    /// </summary>
    public string rewardCount;
    //퀘스트 유형
    public E_QuestType questType;
    public int questCount;

    public void GetReward(){
        switch(rewardType){
            case E_QuestReward.Pear:
                MoneyData.Addpear(int.Parse(rewardCount));
                break;
            case E_QuestReward.Ticket:
                TicketData.Instance.AddTicket(int.Parse(rewardCount) , true);
                break;
            default : 
                break;
        }
    }
    /// <summary>
    /// Korean text puts the reward name before the count and English puts it after: a Pear reward
    /// of 100 gives 조개 100개 or 100 Pear, and unknown types show NULL.
    /// </summary>
    public string GetRewardText(bool _isKR){
        string str = "";
        if(_isKR){
            switch(rewardType){
                case E_QuestReward.Ticket:
                    str += "티켓 ";
                    break;
                case E_QuestReward.Pear:
                    str += "조개 ";
                    break;
                default :
                    str += "NULL ";
                    break;
            }
            str += rewardCount+"개";
        }else{
            str += rewardCount;
            switch(rewardType){
                case E_QuestReward.Ticket:
                    str += " Ticket";
                    break;
                case E_QuestReward.Pear:
                    str += " Pear";
                    break;
                default :
                    str += " NULL";
                    break;
            }
        }
        return str;
    }
}
