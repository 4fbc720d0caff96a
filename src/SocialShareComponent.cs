/*
 * Shares a saved screenshot with a localized message and store link through the Android share
 * chooser. Share builds the image path under persistentDataPath from the same file name
 * TakeScreenshot writes, so a capture should already exist. It picks Russian or English texts from
 * the current language and hands them to IOS_Android_Share, which builds an ACTION_SEND intent and
 * launches it from Unity's current activity.
 */
using UnityEngine;

public class SocialShareComponent : MonoBehaviour
{
    private string ScreenshotName = "MG_Screenshot.png";

    public void TakeScreenshot() {
        Application.CaptureScreenshot(ScreenshotName);
    }

    public void Share() {
        string destination = Application.persistentDataPath + "/" + ScreenshotName;
        string message = "привет";
        string link = "https://play.google.com/store/apps/details?id=com.BelbeRia.MonstersGalleryPuzzle";

        string title;

        // Only RU gets Russian text; every other language uses English.
        if (LanguageManager.Instance.CurrentLanguage == LanguageManager.Language.RU) {
            title = "Отправить с помощью";
            message = "У меня новое достижение в игре #MonstersGalleryPuzzle";
        }
        else {
            title = "Share this screenshot via";
            message = "I solved this level in #MonstersGalleryPuzzle";
        }

        // The link travels inside the message text, and title becomes the chooser heading.
        IOS_Android_Share(message + " " + link, destination, string.Empty, title);
    }

    public void IOS_Android_Share(string shareText, string imagePath, string url, string subject = "")
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", ("file://" + imagePath));

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", jChooser);

    }
}
