using UnityEngine;

public class DanceCollectUI : MonoBehaviour
{
}
