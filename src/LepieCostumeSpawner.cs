/*
 * Spawns and persists the costume piece for one body slot of the character; each instance owns one
 * slot, chosen by e_lepieParts, and swaps its child objects for the matching prefab. Values for
 * all four slots live in one static array that every instance shares. It is loaded from
 * PlayerPrefs on the first Awake and written back whole on each change. Start either rolls a
 * random costume or restores the saved one through Init, and SetHomeCostume both shows and stores
 * a new choice.
 */
using System.Text;

using UnityEngine;
using UnityEngine.UI;

public class LepieCostumeSpawner : MonoBehaviour {
    [SerializeField]private E_LepieParts e_lepieParts;
    [SerializeField]private GameObject[] prefabs;
    [SerializeField]private LepieDanceTest lepieDance;
    [SerializeField]private bool isRandom;
    [SerializeField]private bool isMe = true;
    private static bool isLoaded = false;
    /// <summary>
    /// One value per slot, indexed by (int)e_lepieParts - 1, so enum values 1 to 4 map to slots 0
    /// to 3; slot i counts upward from 250 * i.
    /// </summary>
    private static int[] costumeValue = new int[4] {0, 250 ,500 ,750};
    public static int[] CostumeValue{get{return costumeValue;}}
    /// <summary>
    /// isLoaded is static, so only the first spawner to wake reads PlayerPrefs and later ones reuse
    /// the shared array.
    /// </summary>
    public void Awake(){
        if(isLoaded){
            return;
        }
        LoadCostume();
    }
    public void Start(){
        if(isRandom){
            // Random mode picks the slot base plus 0 to 39, e.g. slot 2 gives a value from 500 to
            // 539.
            CostumeSpawn((E_Dress)((int)e_lepieParts -1), 250 * ((int)e_lepieParts -1) + UnityEngine.Random.Range(0,40));
        }else{
            Init();
        }
    }
    public void Init(){
        if(!isMe){
            return;
        }
        // A stored value equal to the slot base (250 * slot) is the default, so nothing is spawned
        // for it.
        if(costumeValue[((int)e_lepieParts - 1)] - 250 * ((int)e_lepieParts -1) == 0){
            return;
        }
        if(isRandom){
            return;
        }
        CostumeSpawn((E_Dress)((int)e_lepieParts -1), costumeValue[((int)e_lepieParts - 1)]);
    }
    public void SaveCostume(){
        for(int i=0; i<costumeValue.Length; i++){
            PlayerPrefs.SetInt(((E_LepieParts)(i+1)).ToString() , costumeValue[i]);
        }
        PlayerPrefs.Save();
    }
    public void LoadCostume(){
        for(int i = 0; i < costumeValue.Length; i++){
            // Keys are the slot enum names; a missing key falls back to the slot base of 0, 250,
            // 500 or 750.
            costumeValue[i] = PlayerPrefs.GetInt(((E_LepieParts)(i+1)).ToString() , 250 * i);
        }
        isLoaded = true;
    }
    public void SetHomeCostume(E_Dress _e_dress , int _value){
        CostumeSpawn(_e_dress , _value);
        // The new value is stored before SaveCostume writes all four slots.
        costumeValue[((int)e_lepieParts - 1)] = _value;
        SaveCostume();
    }
    private void Spawn(int _value){
        // Destroy is deferred to the end of the frame, so children keep their indices while this
        // loop walks them, and the new prefab can be added in the same call.
        int j = base.transform.GetChildCount();
        lepieDance.RemoveAnimator(e_lepieParts);
        for (int i = 0; i < j; i++){
            Destroy(base.transform.GetChild(i).gameObject);
        }
        Instantiate(prefabs[_value],base.transform);
    }
    public void CostumeSpawn(E_Dress _e_dress , int _value){
        // A value equal to what GetDressValueToType returns for the dress type clears the slot
        // instead of spawning anything.
        if(_value - Home.DressChoiceButton.GetDressValueToType(_e_dress) == 0){
            int j = base.transform.GetChildCount();
            for (int i = 0; i < j; i++){
                Destroy(base.transform.GetChild(i).gameObject);
            }
            lepieDance.RemoveAnimator(e_lepieParts);
        }else{
            StringBuilder value = new StringBuilder(_value.ToString());
            // The value is zero-padded to three digits, e.g. 7 becomes 007 and 42 becomes 042, to
            // match the numeric suffix of prefab names.
            if(_value < 10){
                value.Insert(0 , "00");
            }else
            if(_value < 100){
                value.Insert(0 , "0");
            }
            if(_value < 1000){
                // Values below 1000 are matched against the last three name characters, taking the
                // first prefab from the front whose suffix contains the text.
                for(int i = 0; i < prefabs.Length; i++){
                    if(prefabs[i].name.Substring(prefabs[i].name.Length - 3 , 3).Contains(value.ToString()) == true){
                        Spawn(i);
                        break;
                    }
                }
            }else{
                // Values of 1000 and up compare four-character suffixes, scanning from the end of
                // the array.
                for(int i = prefabs.Length-1; i >= 0 ; i--){
                    if(prefabs[i].name.Substring(prefabs[i].name.Length - 4 , 4).Contains(value.ToString()) == true){
                        Spawn(i);
                        break;
                    }
                }
            }
        }
    }
}
