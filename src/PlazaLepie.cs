/*
 * Sets up a plaza character. Each costume spawner gets a dress slot and a value, and after a
 * random delay the dance component is set to repeat danceValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlazaLepie : MonoBehaviour
{
    [SerializeField] private LepieDanceTest lepieDance;
    [SerializeField] private LepieCostumeSpawner[] lepieCostumeSpawners;
    [SerializeField] private int danceValue;
    [SerializeField] private int[] costumeValue;
    [SerializeField] private bool isRandomCostumeValue = true;

    public void Start()
    {
        for (int i = 0; i < lepieCostumeSpawners.Length; i++)
        {
            // Spawner i gets slot (E_Dress)i. The random value is i*250 plus 1 to 30, so spawner 2
            // gets 501 to 530. Otherwise costumeValue needs at least one entry per spawner.
            if (isRandomCostumeValue)
                lepieCostumeSpawners[i].CostumeSpawn((E_Dress)i, i * 250 + Random.Range(1, 31));
            else
                lepieCostumeSpawners[i].CostumeSpawn((E_Dress)i, costumeValue[i]);
        }

        // The delay is between 0 and 1.5 seconds.
        Invoke("Dance", Random.Range(0, 1.5f));
    }

    public void Dance()
    {
        lepieDance.SetRepeat(danceValue);
    }
}
