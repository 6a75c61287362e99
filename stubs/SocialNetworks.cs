// Stand-in for the native share sheet plug-in. There is no device here: it prints what it would
// share.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url)
    {
        Console.WriteLine("share: " + title + " " + url);
    }
}
