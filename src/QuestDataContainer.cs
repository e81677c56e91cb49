/*
 * Holds the daily quest state in statics: five active quest indices into questDatas_s, a cleared
 * flag per active slot and a progress counter per E_QuestType. Awake publishes the inspector quest
 * list and loads the state once. Loading rerolls everything when the saved date is not today.
 * Progress and clears are reported through static events. Every save writes today's date, so a
 * later load on the same day restores the state.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class QuestDataContainer : MonoBehaviour{
    [SerializeField] private QuestData[] questDatas;
    /// <summary>
    /// Replaced by the inspector array on each Awake, so SetQuest draws from whichever container
    /// woke last.
    /// </summary>
    public static QuestData[] questDatas_s = new QuestData[20];
    /// <summary>
    /// One counter per E_QuestType value, indexed by the enum's int value.
    /// </summary>
    private static int[] questCount = new int[Enum.GetNames(typeof(E_QuestType)).Length];
    private static int[] nowQuest = new int[5];
    private static bool[] clearQuest = new bool[5];
    public static int[] QuestCount{get{return questCount;}}
    private static bool isLoaded = false;
    
    public static event Action<int[]> AddQuestEvent;
    public static void AddQuestCount(E_QuestType _QuestType){
        Debug.Log(_QuestType.ToString());
        questCount[(int)_QuestType]++;
        if(AddQuestEvent != null){
            AddQuestEvent(questCount);
        }
        SaveQuestData();
        if(CountEvent != null){
            CountEvent();
        }
    }
    
    public static int[] NowQuest{get{return nowQuest;} }
    public static bool[] ClearQuest{get{return clearQuest;} }
    public static event Action ClearEvent;
    public static event Action CountEvent;

    public void Awake(){
        questDatas_s = questDatas;
        if(isLoaded == false){
            LoadQuestData();
        }
    }
    #region SetQuest
    public static void SetQuest(){
        bool isDuplicate = false;
        for(int i = 0; i < nowQuest.Length; i++){ 
            // Cleared slots keep their quest; every other slot is marked -1 to be rerolled.
            if(!clearQuest[i]){
                nowQuest[i] = -1;
            }
            Debug.Log(nowQuest[i]);
        }
        int j = 0;
        while(j < nowQuest.Length){
            isDuplicate = false;
            
            if(nowQuest[j] == -1){
                // Random.Range with ints excludes the upper bound, so indices run from 0 to Length
                // - 1; slots still at -1 never count as duplicates.
                nowQuest[j] = UnityEngine.Random.Range(0 , questDatas_s.Length);
                for(int k = 0; k < nowQuest.Length; k++){
                    if(j != k && nowQuest[j] == nowQuest[k]){
                        isDuplicate = true;
                    }
                }
            }
            // A duplicate resets the slot and the same j is tried again, so the loop ends only
            // once five distinct indices exist, which needs at least five entries in questDatas_s.
            if(isDuplicate == false){
                Debug.Log(isDuplicate);
                j++;
            }else{
                nowQuest[j] = -1;
            }
        }
        SaveQuestData();
    }
    #endregion
    #region 퀘스트 클리어 , 초기화
    public static void SetClearQuest(int _questNum){
        for(int i = 0; i < nowQuest.Length; i++){
            // Every active slot holding this quest index is flagged; the flags reach storage on
            // the next SaveQuestData.
            if(nowQuest[i] == _questNum){
                clearQuest[i] = true;
            }
        }
        if(ClearEvent != null){
            ClearEvent();
        }
    }
    /// <summary>
    /// Clears all flags and counters before calling SetQuest, so all five slots are rerolled and
    /// the new state is saved.
    /// </summary>
    public static void ReSetQuest(){
        //퀘스트 클리어 여부 초기화
        for(int i = 0; i < clearQuest.Length; i++){
            clearQuest[i] = false;
        }
        //퀘스트 카운트 초기화
        for(int i = 0; i < questCount.Length; i++){
            questCount[i] = 0;
        }
        //퀘스트 5개 초기화
        SetQuest();
    }
    #endregion
    #region 저장 , 읽기
    public static void SaveQuestData(){
        for(int i =0; i < nowQuest.Length; i++){
            ObscuredPrefs.SetInt("NowQuest_"+i , nowQuest[i]);
        }
        for(int i =0; i < clearQuest.Length; i++){
            ObscuredPrefs.SetBool("ClearQuest_"+i , clearQuest[i]);
        }
        for(int i =0; i < questCount.Length; i++){
            ObscuredPrefs.SetInt("QuestCount_"+i , questCount[i]);
        }
        ObscuredPrefs.SetInt("Today_M" , DateTime.Today.Month);
        ObscuredPrefs.SetInt("Today_D" , DateTime.Today.Day);
        ObscuredPrefs.SetInt("Today_Y" , DateTime.Today.Year);
        ObscuredPrefs.Save();
    }
    public static void LoadQuestData(){
        // Missing month or day keys default to 0 and force a reset on first run; the year key
        // defaults to the current year, so it alone never triggers one.
        if(ObscuredPrefs.GetInt("Today_M" , 0) != DateTime.Today.Month || ObscuredPrefs.GetInt("Today_D" , 0) != DateTime.Today.Day || ObscuredPrefs.GetInt("Today_Y" , DateTime.Today.Year) != DateTime.Today.Year){
            ReSetQuest();
        }else{
            for(int i =0; i < nowQuest.Length; i++){
                nowQuest[i] = ObscuredPrefs.GetInt("NowQuest_"+i);
            }
            for(int i =0; i < clearQuest.Length; i++){
                clearQuest[i] = ObscuredPrefs.GetBool("ClearQuest_"+i);
            }
            for(int i =0; i < questCount.Length; i++){
                questCount[i] = ObscuredPrefs.GetInt("QuestCount_"+i);
            }
        }
    }
    #endregion
}
