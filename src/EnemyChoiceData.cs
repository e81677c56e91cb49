using UnityEngine;

// 스테이지 선택 스크롤의 요소 하나가 가진 스테이지 데이터
public class EnemyChoiceData : MonoBehaviour
{
    [SerializeField] private EnemyData data;

    public EnemyData Data
    {
        get { return data; }
        set { data = value; }
    }
}
