/*
 * Captures the screen with the navigation, share and close buttons hidden and a share label shown,
 * then offers the saved image through the Android share sheet. ScreenShot sets isProcessing and
 * hides the buttons, then starts CaptureAndShare. That coroutine waits for the end of the frame,
 * writes the capture, restores the buttons, waits one second and calls Share. ShareScreenshot
 * builds a send intent with the localized texts loaded in Start, attaches the file if it exists,
 * and clears isProcessing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public partial class PanelCtrl : MonoBehaviour
{
    public GameObject shareText;

    /// <summary>
    /// Set in ScreenShot and cleared only at the end of ShareScreenshot, so taps before the share
    /// flow finishes are ignored.
    /// </summary>
    bool isProcessing = false;

    public void ScreenShot()
    {
        if (isProcessing == true)
            return;

        isProcessing = true;
        // GameObject.Find only returns active objects, so the buttons are looked up while still
        // visible and passed by reference to be re-enabled later.
        GameObject prev = GameObject.Find("Button_prev");
        GameObject next = GameObject.Find("Button_next");
        GameObject share = GameObject.Find("Button_share");
        GameObject close = GameObject.Find("Button_close");

        prev.SetActive(false);
        next.SetActive(false);
        share.SetActive(false);
        close.SetActive(false);
        shareText.SetActive(true);

        StartCoroutine(CaptureAndShare(prev, next, share, close));

        {
            sb.Length = 0;
            sb.Append("share_cha");
            // Counts share taps in PlayerPrefs and reports only milestones: the 3rd tap sends
            // "share_cha 3", the 40th sends "share_cha 40over", and other counts send nothing.
            int c = PlayerPrefs.GetInt(sb.ToString());
            c++;
            PlayerPrefs.SetInt(sb.ToString(), c);
            if (c == 1 || c == 3 || c == 5 || c == 10 || c == 15 || c == 20 || c == 25 || c == 30 || c == 35)
            {
                sb.Append(" ");
                sb.Append(c.ToString());
                AdbrixMgr.instance.Adbrix_retention(sb.ToString());
            }
            else if (c == 40)
            {
                sb.Append(" 40over");
                AdbrixMgr.instance.Adbrix_retention(sb.ToString());
            }
        }
    }

    IEnumerator CaptureAndShare(GameObject prev, GameObject next, GameObject share, GameObject close)
    {
        // Waiting for the end of the frame lets the hidden buttons and the visible shareText take
        // effect in the captured image.
        yield return new WaitForEndOfFrame();
        sb.Length = 0;
        sb.Append(ScreenshotName);
        ScreenCapture.CaptureScreenshot(sb.ToString());

        yield return null;

        prev.SetActive(true);
        next.SetActive(true);
        share.SetActive(true);
        close.SetActive(true);
        shareText.SetActive(false);

        // Gives the screenshot file time to be written before ShareScreenshot checks whether it
        // exists.
        yield return new WaitForSeconds(1f);

        Share();
    }

    public void Share()
    {
        StartCoroutine(ShareScreenshot());
    }

    public IEnumerator ShareScreenshot()
    {
        yield return null;

        // On mobile a bare file name passed to CaptureScreenshot is saved under
        // persistentDataPath, so the path is built the same way here.
        String screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;

        // In the editor no intent is sent, and only the flag is reset.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "image/*");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), title);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage);

            AndroidJavaClass fileClass = new AndroidJavaClass("android.support.v4.content.FileProvider");
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", screenShotPath);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject authority = new AndroidJavaObject("java.lang.String", "com.quavovel.ginsengking.fileprovider");

            AndroidJavaObject uriObject = fileClass.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, authority, fileObject);

            bool fileExist = fileObject.Call<bool>("exists");

            // If the file is missing, the chooser still opens with the text extras only.
            if (fileExist)
            {
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            }

            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
            currentActivity.Call("startActivity", chooser);
        }
        isProcessing = false;
    }
}
