/*
 * While either Ctrl key and P are held, each frame pauses the editor through Debug.Break and logs
 * the pause.
 */
using UnityEngine;
using ZendaRa;

public class KeyBoardExtension : MonoBehaviour
{

    void Update()
    {
        //Pause 键盘对应 Ctrl + p
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKey(KeyCode.P)) //暂停
            {
                Debug.Break();
                Debugx.Log("Ctrl+P, 运行暂停");
            }
        }
    }
}
