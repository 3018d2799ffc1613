using UnityEngine;
using UnityEngine.UI;
using TMPro;

// 世界UI管理器
public class GameWorldUIManager : MonoBehaviour
{
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
