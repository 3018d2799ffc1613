using Beans.GUI;
using UnityEngine;

/// <summary>
/// The match clock on the scene object Timer: counts down with scaled time and opens the
/// GameOverMenu once when it runs out.
/// </summary>
public class InGameTimer : MonoBehaviour
{
    public float timeleft = 120f;
    public bool isover;

    void Update()
    {
        timeleft -= Time.deltaTime;
        if (timeleft <= 0 && !isover)
        {
            isover = true;
            UIManager.Instance.Open("GameOverMenu", UIManager.UIType.PopUp);
        }
    }
}
