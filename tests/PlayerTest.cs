using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the player's scene with no save files and a fixed random seed.
public abstract class PlayerTest
{
    protected GamePlayer p;

    protected PlayerTest()
    {
        foreach (var f in new[] { "SaveData1.bytes", "Jisseki.bytes", "ArmMove.bytes" }) File.Delete(f);
        UnityEngine.Random.InitState(1);
        p = new GamePlayer();
    }

    protected GameController Gc => GameObject.Find("GMC").GetComponent<GameController>();
    protected GameObject Obj(string path) => p.Find(path);
    protected bool Shown(string path) => p.Find(path).activeInHierarchy;
    protected string TextOf(string path) => p.Find(path).GetComponent<Text>().text;
    protected Image ImageOf(string path) => p.Find(path).GetComponent<Image>();
    protected string Pos(string path) => ((RectTransform)Obj(path).transform).anchoredPosition.ToString();
    protected AudioSource[] Channels => GameObject.Find("SndCtrl").GetComponent<procSound>().Ads;

    // Runs each command, then gives the one-shot sounds they played.
    protected List<string> Run(params string[] commands)
    {
        var before = Channels.Select(a => a.oneShots.Count).ToArray();
        foreach (var c in commands) p.Do(c);
        return Channels.SelectMany((a, i) => a.oneShots.Skip(before[i]).Select(s => s.name)).ToList();
    }
}
