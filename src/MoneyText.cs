/*
 * Keeps a label in step with the pear count: it shows MoneyData.Pear at Start, then updates on
 * each AddPearEvent until destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour
{
    [SerializeField] private Text moneyText;

    private void Awake()
    {
        MoneyData.AddPearEvent += SetText;
    }

    private void OnDestroy()
    {
        MoneyData.AddPearEvent -= SetText;
    }

    void Start()
    {
        moneyText.text = MoneyData.Pear.ToString();
    }

    public void SetText(int _count)
    {
        moneyText.text = _count.ToString();
    }
}
