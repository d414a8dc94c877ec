using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time, each starting by loading a scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    StringWriter log = new StringWriter();
    protected UserData user = Main.Sington().GetUserData();

    protected GameTest()
    {
        Console.SetOut(log);
        DOTween.KillAll();
        Time.timeScale = 1;
        user.money = 0;
        user.nowlevel = 1;
    }
    protected int Logged(string line) => log.ToString().Split(line + Environment.NewLine).Length - 1;
    protected static float Scale(string name) => GameObject.Find(name).transform.localScale.x;
}
