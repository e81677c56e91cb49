/*
 * Keeps the player's pear balance in a static cache backed by ObscuredPrefs and announces every
 * change through AddPearEvent.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class MoneyData{
    //조개.
    private static int pear = 0;
    public static int Pear{
        get{
            // Zero doubles as not loaded, so a zero balance is read back from storage on each
            // access; a new player starts at 1000.
            if(pear == 0){
                pear = LoadPear();
            }
            return pear;
        }
    }
    public static event Action<int> AddPearEvent;
    public static void SavePear(){
        ObscuredPrefs.SetInt("Pear" , pear);
    }
    public static int LoadPear(){
        return ObscuredPrefs.GetInt("Pear" , 1000);
    }
    public static void Addpear(int _value){
        pear = Pear + _value;
        // Negative results are clamped to 0 before saving and notifying.
        if(pear < 0){
            pear = 0;
        }
        SavePear();
        if(AddPearEvent != null){
            AddPearEvent(pear);
        }
    }
}
