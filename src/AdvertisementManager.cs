/*
 * Drives an ad banner owned by the app's Android activity through raw JNI calls. IsAdvVisible
 * records whether the last call that reached the activity showed or hid the banner. Each public
 * method repeats the same steps: attach the thread to the Java VM, read UnityPlayer's static
 * currentActivity field, look up a no-argument void method on the expected activity class, and
 * call it only if the running activity is an instance of that class. When that check fails,
 * nothing is called and the flag keeps its value.
 */
using UnityEngine;

public static class AdvertisementManager
{
    public static bool m_adShowing;
    /// <summary>
    /// EnableAds and ShowAds set this to true, and DisableAds and HideAds set it to false, but only
    /// after the Java call was actually made.
    /// </summary>
    public static bool IsAdvVisible = false;

    /// <summary>
    /// Shows the advertisement banner at the bottom of the scree
    /// </summary>
    public static void EnableAds()
    {
        // Attaching first lets the JNI calls below work from a thread the Java VM does not yet
        // know about.
        AndroidJNI.AttachCurrentThread();
        System.IntPtr jclassUnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        // The signature string gives the field's Java type, android.app.Activity, so the lookup
        // matches UnityPlayer's static currentActivity field.
        System.IntPtr jfieldCurrentActivity = AndroidJNI.GetStaticFieldID(jclassUnityPlayer, "currentActivity", "Landroid/app/Activity;");
        System.IntPtr jObjectActivity = AndroidJNI.GetStaticObjectField(jclassUnityPlayer, jfieldCurrentActivity);

        System.IntPtr jclass = AndroidJNI.FindClass("com/zendevex/carmella/AdMobTestActivity");
        // "()V" is the JNI signature of a method that takes no parameters and returns void. The
        // Java method names differ per wrapper: EnableAds, DisableAds, HideAdv and ShowAdv.
        System.IntPtr jmethodID = AndroidJNI.GetMethodID(jclass, "EnableAds", "()V");

        // A method ID taken from one class must only be invoked on an instance of that class, so
        // any other running activity skips the call.
        if (AndroidJNI.IsInstanceOf(jObjectActivity, jclass))
        {
            jvalue[] jarg = new jvalue[1];
            AndroidJNI.CallVoidMethod(jObjectActivity, jmethodID, jarg);
            IsAdvVisible = true;
        }
    }

    /// <summary>
    /// Disables the Advertisement banner. Should be disabled on Pause
    /// </summary>
    public static void DisableAds()
    {
        AndroidJNI.AttachCurrentThread();
        System.IntPtr jclassUnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        System.IntPtr jfieldCurrentActivity = AndroidJNI.GetStaticFieldID(jclassUnityPlayer, "currentActivity", "Landroid/app/Activity;");
        System.IntPtr jObjectActivity = AndroidJNI.GetStaticObjectField(jclassUnityPlayer, jfieldCurrentActivity);

        System.IntPtr jclass = AndroidJNI.FindClass("com/zendevex/carmella/AdMobTestActivity");
        System.IntPtr jmethodID = AndroidJNI.GetMethodID(jclass, "DisableAds", "()V");

        if (AndroidJNI.IsInstanceOf(jObjectActivity, jclass))
        {
            jvalue[] jarg = new jvalue[1];

            AndroidJNI.CallVoidMethod(jObjectActivity, jmethodID, jarg);
            IsAdvVisible = false;
        }
    }

    /// <summary>
    /// Hides the ad.
    /// </summary>
    public static void HideAds()
    {
        AndroidJNI.AttachCurrentThread();
        System.IntPtr jclassUnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        System.IntPtr jfieldCurrentActivity = AndroidJNI.GetStaticFieldID(jclassUnityPlayer, "currentActivity", "Landroid/app/Activity;");
        System.IntPtr jObjectActivity = AndroidJNI.GetStaticObjectField(jclassUnityPlayer, jfieldCurrentActivity);

        System.IntPtr jclass = AndroidJNI.FindClass("com/zendevex/carmella/AdMobTestActivity");
        System.IntPtr jmethodID = AndroidJNI.GetMethodID(jclass, "HideAdv", "()V");

        if (AndroidJNI.IsInstanceOf(jObjectActivity, jclass))
        {
            jvalue[] jarg = new jvalue[1];

            AndroidJNI.CallVoidMethod(jObjectActivity, jmethodID, jarg);
            IsAdvVisible = false;
        }
    }

    /// <summary>
    /// Shows the ad.
    /// </summary>
    public static void ShowAds()
    {
        AndroidJNI.AttachCurrentThread();
        System.IntPtr jclassUnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
        System.IntPtr jfieldCurrentActivity = AndroidJNI.GetStaticFieldID(jclassUnityPlayer, "currentActivity", "Landroid/app/Activity;");
        System.IntPtr jObjectActivity = AndroidJNI.GetStaticObjectField(jclassUnityPlayer, jfieldCurrentActivity);

        System.IntPtr jclass = AndroidJNI.FindClass("com/zendevex/carmella/AdMobTestActivity");
        System.IntPtr jmethodID = AndroidJNI.GetMethodID(jclass, "ShowAdv", "()V");

        if (AndroidJNI.IsInstanceOf(jObjectActivity, jclass))
        {
            jvalue[] jarg = new jvalue[1];
            AndroidJNI.CallVoidMethod(jObjectActivity, jmethodID, jarg);
            IsAdvVisible = true;
        }
    }

}
