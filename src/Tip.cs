using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tip : MonoBehaviour
{
    public Text TeachText;//获取提示文本组件
    public bool IsTeach = true;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// 更新当前教学提示组件的文本信息，并进行协程的启动
    /// </summary>
    public void TeachInfo(Text info)//（Text text 获取文本内容）
    {
        // Refreshes when idle or when the text differs; the same text sent mid-display does not
        // restart it.
        if (IsTeach||TeachText.text != info.text.ToString())
        {
            TeachText.text = info.text.ToString();//更新当前教学内容

            // Stopping first keeps two fade-in loops from writing the alpha at once.
            StopCoroutine("teachin");//关闭出现教学提示的协程
            IsTeach=false;
            StartCoroutine("teachin");//开启出现教学提示的协程
        }
    }

    /// <summary>
    /// 教学提示渐现并开启渐出的过渡
    /// </summary>
    public IEnumerator teachin()
    {
        // Stops any running fade-out so it cannot dim the text while it is fading in.
        StopCoroutine("teachout");

        float time = 0;//计时器
        while (time < 1f)
        {
            TeachText.color = new Color(1, 1, 1, time);//更改当前组件显示状态（文本的渐显）
            time += Time.deltaTime;
            yield return null;
        }

        StartCoroutine("teachout");//开启组件开始渐出
    }
    /// <summary>
    /// 教学提示渐出（并且最后还原当前教学提示组件的状态）
    /// </summary>
    public IEnumerator teachout()
    {

        // Holds full alpha for three seconds, then fades over the last one.
        float time = 4;//计时器
        while (time > 0)
        {
            time -= Time.deltaTime;
            if (time < 1f)
            {
                TeachText.color = new Color(1, 1, 1, time);//更改当前组件显示状态（文本的渐隐）
            }
            yield return null;
        }

        // Only after the fade is done can the same text show again.
        IsTeach = true;//修改当前标记（布尔值）的状态为true（可以在接受到更改指令时可以重新开启协程教学提示）
    }


    // Update is called once per frame
    void Update()
    {

    }
}
