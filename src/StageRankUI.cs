/*
 * Fills one ranking slot with a name, a score and a dressed, dancing character, using either an
 * opponent's costumes from EnemyData or the player's own stored costumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageRankUI : MonoBehaviour
{
    [SerializeField]
    private Text lepieName;
    [SerializeField]
    private Text score;

    [SerializeField]
    private LepieDanceTest lepieDance;
    [SerializeField]
    private LepieCostumeSpawner[] lepieCostumeSpawner;

    /// <summary>
    /// Fixed index of this slot into the EnemyData costume arrays Hat, Cloth, Shoes and Acc.
    /// </summary>
    [SerializeField]
    private int rank;
    private bool isDancing;

    public void Init(string _name, string _score, EnemyData _data, bool _isMe)
    {
        lepieName.text = _name;
        score.text = _score;

        // The dance loop starts only on the first Init, so later refreshes change just the text
        // and costumes.
        if (isDancing == false)
        {
            lepieDance.SetRepeat(0);
            isDancing = true;
        }

        if (_isMe == false)
        {
            lepieCostumeSpawner[0].CostumeSpawn(E_Dress.hat, _data.Hat[rank]);
            lepieCostumeSpawner[1].CostumeSpawn(E_Dress.cloth, _data.Cloth[rank]);
            lepieCostumeSpawner[2].CostumeSpawn(E_Dress.shoes, _data.Shoes[rank]);
            lepieCostumeSpawner[3].CostumeSpawn(E_Dress.acc, _data.Acc[rank]);
        }
        else
        {
            // For the player, costumes come from the shared CostumeValue array in hat, cloth,
            // shoes, accessory order.
            lepieCostumeSpawner[0].CostumeSpawn(E_Dress.hat, LepieCostumeSpawner.CostumeValue[0]);
            lepieCostumeSpawner[1].CostumeSpawn(E_Dress.cloth, LepieCostumeSpawner.CostumeValue[1]);
            lepieCostumeSpawner[2].CostumeSpawn(E_Dress.shoes, LepieCostumeSpawner.CostumeValue[2]);
            lepieCostumeSpawner[3].CostumeSpawn(E_Dress.acc, LepieCostumeSpawner.CostumeValue[3]);
        }
    }
}
