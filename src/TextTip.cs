/*
 * Waits 8 seconds after start, then fades its TMP text to transparent over 2 seconds and destroys
 * the object.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class TextTip : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("DestroyTip");
    }

    private IEnumerator DestroyTip()
    {
        // 10秒后清除该提示
        yield return new WaitForSeconds(8);

        gameObject.GetComponent<TMP_Text>().DOFade(0, 2).OnComplete(() =>
        {
            // 销毁
            Destroy(gameObject);
        });
    }
}
