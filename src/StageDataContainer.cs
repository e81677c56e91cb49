/*
 * Merges stage data from the JSON text on each container into one static EnemyData list and
 * answers stage lookups from it. Player progress is kept in ObscuredPrefs and only ever raised:
 * the best score per stage and the furthest stage reached. For ranking, GetStageScore builds three
 * thresholds that mix the medal scores with the player's best, and CheckMyRanking ranks a score
 * against them.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System;

public class StageDataContainer : MonoBehaviour{
    [SerializeField , TextArea] private string json;
    [SerializeField] private int jsonNum;
    public static JsonObjectWrap<EnemyData> enemyData = new JsonObjectWrap<EnemyData>();
    /// <summary>
    /// jsonNum values already merged, so each text is parsed once per run even when several
    /// containers or scene loads share it.
    /// </summary>
    private static List<int> hadSetData = new List<int>(); 
    public static event Action StageUpEvent;
    private void Awake() {
        for(int i = 0; i < hadSetData.Count; i++){
            if(hadSetData[i] == jsonNum){
                return;
            }
        }
        hadSetData.Add(jsonNum);
        JsonObjectWrap<EnemyData> temp = JsonUtility.FromJson<JsonObjectWrap<EnemyData>>(json);
        // Union appends the new items and drops any that compare equal under EnemyData's default
        // equality.
        enemyData.Items = Enumerable.Select(enemyData.Items, o => o).Union(Enumerable.Select(temp.Items, t => t)).ToArray();
    }
    #region Get
    public static EnemyData GetStageData(int _stageNum){
        for (int i = 0; i < enemyData.Items.Length; i++){
           // The first item with that stageNum wins; returns null when none matches.
           if(enemyData.Items[i].stageNum == _stageNum){
               return enemyData.Items[i];
           }
        }
        return null;
    }
    public static int GetMaxStage(){
        int maxStage = 0;
        // Returns 0 when no items are loaded.
        for(int i = 0; i < enemyData.Items.Length; i++){
            if(maxStage < enemyData.Items[i].stageNum){
                maxStage = enemyData.Items[i].stageNum;
            }
        }
        return maxStage;
    }
    public static void SetMyMaxScore(int _stage , int _score){
        int maxScore = ObscuredPrefs.GetInt("MaxScore_" + _stage , 0);
        // Only a higher score is written, so the stored value is the best ever.
        if(maxScore < _score){
            ObscuredPrefs.SetInt("MaxScore_" + _stage , _score);
            ObscuredPrefs.Save();
        }
    }
    public static int GetMyMaxScore(int _stage){
        return ObscuredPrefs.GetInt("MaxScore_" + _stage , 0);
    }
    
    #endregion
    #region 현재 스테이지 설정 , 받기
    //현재 스테이지 설정
    public static void SetNowStage(int _stage){
        int nowStage = ObscuredPrefs.GetInt("NowStage" , 1);
        // The stage only advances, and StageUpEvent fires only when a higher stage is stored.
        if(nowStage < _stage){
            ObscuredPrefs.SetInt("NowStage" , _stage);
            ObscuredPrefs.Save();
            if(StageUpEvent != null){
                StageUpEvent();
            }
        }
    }
    public static int GetNowStage(){
        return ObscuredPrefs.GetInt("NowStage" , 1);
    }
    #endregion
    #region 랭크
    public static int CheckMyRanking(int _stage , int _score){
        int[] temp = GetStageScore(_stage);
        int rank = 0;
        int myScore = GetMyMaxScore(_stage);
        EnemyData enemyData = GetStageData(_stage);
        // Ranks against the thresholds from GetStageScore: above slot 0 is 1st, above slot 1 is
        // 2nd, above slot 2 is 3rd, otherwise 4th, all strictly greater. E.g. thresholds 900, 700,
        // 600 and score 650 give rank 3.
        if(_score > temp[0]){
            rank = 1;
        }else{
            if(_score > temp[1]){
                rank = 2;
            }else{
                if(_score > temp[2]){
                    rank = 3;
                }else{
                    rank = 4;
                }
            }
        }
        return rank;
    }
    public static int[] GetStageScore(int _stage){
        EnemyData enemyData = GetStageData(_stage);
        // For an unknown stage GetStageData returns null and this line throws.
        int myScore = GetMyMaxScore(enemyData.stageNum);
        bool[] doRankShow = new bool[3];
        int me = -1;
        int[] score = new int[3];
        // Medal scores above the player's best keep their place; the first slot left empty takes
        // the best score, and me records that slot.
        if(enemyData.score_gold > myScore){
            doRankShow[0] = true;
            score[0] = enemyData.score_gold;
        }
        if(enemyData.score_silver > myScore){
            doRankShow[1] = true;
            score[1] = enemyData.score_silver;
        }
        if(enemyData.score_bronze > myScore){
            doRankShow[2] = true;
            score[2] = enemyData.score_bronze;
        }
        
        for(int i = 0; i < doRankShow.Length; i++){
            if(doRankShow[i] == false){
                me = i;
                doRankShow[i] = true;
                switch(i){
                    case 0:
                        score[i] = myScore;
                        break;
                    
                    case 1:
                        score[i] = myScore;
                        break;
                    
                    case 2:
                        score[i] = myScore;
                        break;
                }
                break;
            }
        }
        // Shifts the medals down behind the player's best. With gold 900, silver 600 and bronze
        // 300, a best of 700 gives 900, 700, 600 and a best of 1000 gives 1000, 900, 600. A best
        // of 100 leaves 900, 600, 300 with me at -1.
        if(me == 0){
            score[1] = enemyData.score_gold;
            score[2] = enemyData.score_silver;
        }
        if(me == 1){
            score[2] = enemyData.score_silver;
        }
        
        return score;
    }
    #endregion
}
