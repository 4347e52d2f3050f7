using UnityEngine;

public class PlayerDetectorSoldier : MonoBehaviour
{
}
