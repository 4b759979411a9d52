// Stand-in for the Facebook share service: never signed in, so nothing is shared.
using UnityEngine;

public class FacebookHandler
{
    public static readonly FacebookHandler Instance = new FacebookHandler();

    public void Share()
    {
        Debug.Log("Facebook: not signed in, nothing shared");
    }
}
