/*
 * Initializes the Facebook SDK when the object wakes and logs whether that worked. It calls
 * ActivateApp at startup and each time the game returns from the background, initializing first if
 * needed. Game time is frozen while the SDK hides Unity.
 */
using UnityEngine;
using Facebook.Unity;

//Facebook接入类
public class FacebookManager : MonoBehaviour
{
    //初始化Facebook
    private void Awake()
    {
        //判断Facebook是否初始化
        if (!FB.IsInitialized)
            //如果Facebook没有初始化，初始化FacebookSDK
            FB.Init(InitCallback, OnHideUnity);
        else
            //如果Faceboo初始化了，调用激活函数
            FB.ActivateApp();  

    }

    //初始化反馈状态判断函数
    private void InitCallback()
    {
        //判断Facebook初始化状态
        if(FB.IsInitialized)
        {
            FB.ActivateApp();
            Debug.Log("Initialize the Facebook SDK");
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }
    //游戏暂停界面
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    static InitDelegate initDelegate;
    private void OnApplicationPause(bool pauseStatus) //pauseStatus为true时游戏切换到后台一下
    {
        // Only the resume case (pauseStatus false) does anything; going to the background is
        // ignored.
        if(!pauseStatus)
        {
            if(FB.IsInitialized)
                FB.ActivateApp();
            else
                FB.Init(() => {
                    FB.ActivateApp();
                });
        }
    }
}
