// Stand-in for the Tenjin attribution SDK that TitleManager starts: no network, it prints that it
// connected.
using UnityEngine;

public class BaseTenjin
{
    public void Connect() => Engine.Log("tenjin: connected");
}

public static class Tenjin
{
    public static BaseTenjin getInstance(string apiKey) => new BaseTenjin();
}
