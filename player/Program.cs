// The console player: it does the engine's part for the game's scripts. It builds the scene, loads
// it, runs frames of 1/60 s and takes typed commands, one a line, printing what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class GamePlayer
{
    public const float Frame = 1f / 60f;
    public readonly Scene scene;
    readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();

    public GamePlayer(Action beforeLoad = null)
    {
        SceneRunner.Reset();
        scene = new Scene();
        beforeLoad?.Invoke();
        SceneRunner.Load();
        SceneRunner.Step(Frame);
    }

    public static string PathOf(GameObject go) =>
        go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    // An object by its path from the root, or by the end of its path when that is unique.
    public GameObject Find(string path)
    {
        var found = SceneRunner.Objects.Where(o => PathOf(o) == path || PathOf(o).EndsWith("/" + path)).ToList();
        if (found.Count > 1) found = found.Where(o => o.activeInHierarchy).ToList();
        if (found.Count == 1) return found[0];
        throw new ArgumentException(found.Count == 0 ? $"no object '{path}'" : $"'{path}' names more than one object");
    }

    // Runs one command, then one frame (or the frames it waits for); returns what it prints.
    public string Do(string line)
    {
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string output = "";
        int frames = 1;
        switch (w[0])
        {
            case "press":
                var go = Find(w[1]);
                if (!go.activeInHierarchy) return $"'{w[1]}' is not shown\n";
                go.GetComponent<Button>().onClick.Invoke();
                break;
            case "hover":
            case "leave":
                var p = scene.pointer[Find(w[1])];
                (w[0] == "hover" ? p.enter : p.exit)();
                break;
            case "key":
                var input = GameObject.Find("Input").GetComponent<InputCtrl>();
                var action = typeof(InputCtrl).GetMethod(w[1]) ?? throw new ArgumentException($"no action '{w[1]}'");
                action.Invoke(input, new object[] { new InputAction.CallbackContext(true) });
                break;
            case "slide":
                Find(w[1]).GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
                break;
            case "click":
                Mouse.current.position.value = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                GameObject.Find("Input").GetComponent<InputCtrl>().OnPress(new InputAction.CallbackContext(true));
                break;
            case "wait":
                frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Frame);
                break;
            case "show":
                output = Show(w.Length > 1 ? Find(w[1]) : null);
                break;
            default:
                return $"unknown command '{w[0]}'\n";
        }
        for (int i = 0; i < frames && !SceneRunner.QuitRequested; i++) SceneRunner.Step(Frame);
        return output;
    }

    static bool Moved(Vector3 a, Vector3 b) => Math.Abs(a.x - b.x) + Math.Abs(a.y - b.y) + Math.Abs(a.z - b.z) > 0.005f;

    static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);

    string Show(GameObject root)
    {
        var sb = new StringBuilder();
        foreach (var go in root != null ? new[] { root } : SceneRunner.Objects.Where(o => o.transform.parent == null))
            ShowTree(go, 0, sb);
        var ads = GameObject.Find("SndCtrl").GetComponent<procSound>().Ads;
        sb.Append($"bgm: {(ads[0].isPlaying ? ads[0].clip?.name : "-")}; volume: {string.Join(" ", ads.Select(a => F(a.volume)))}\n");
        var shots = ads.SelectMany(a => a.oneShots.Skip(heard.GetValueOrDefault(a)).Select(c => c.name)).ToList();
        foreach (var a in ads) heard[a] = a.oneShots.Count;
        sb.Append($"sounds: {(shots.Count > 0 ? string.Join(" ", shots) : "-")}\n");
        var model = GameObject.Find("mdlCtrl/model");
        if (model != null)
        {
            var face = model.transform.Find("face").GetComponent<SkinnedMeshRenderer>();
            var weights = Enumerable.Range(0, face.sharedMesh.blendShapeCount).Where(i => face.GetBlendShapeWeight(i) != 0)
                .Select(i => $"{face.sharedMesh.GetBlendShapeName(i)}={F(face.GetBlendShapeWeight(i))}");
            sb.Append($"model: {model.GetComponent<Animator>().state}; face: {string.Join(" ", weights.DefaultIfEmpty("default"))}\n");
        }
        if (scene.arms[0].parent.gameObject.activeInHierarchy)
            sb.Append("arms: " + string.Join(" ", scene.arms.Select(t => t.name + "=" + t.rotation)) + "\n");
        return sb.ToString();
    }

    void ShowTree(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(go.name);
        if (go.GetComponent<Text>() is Text t && t.text != "") sb.Append($" \"{t.text}\"");
        if (go.GetComponent<Image>() is Image img)
        {
            if (img.sprite != null) sb.Append($" [{img.sprite.name}]");
            if (img.color.a != 1) sb.Append($" alpha={F(img.color.a)}");
            if (img.fillAmount != 1) sb.Append($" fill={F(img.fillAmount)}");
        }
        if (go.GetComponent<Slider>() is Slider s) sb.Append($" value={F(s.value)}");
        var (pos, scale) = ((Vector2, Vector3))scene.initial[go];
        if (go.transform is RectTransform rt && Moved(rt.anchoredPosition, pos)) sb.Append($" at {rt.anchoredPosition}");
        if (Moved(go.transform.localScale, scale)) sb.Append($" scale {go.transform.localScale}");
        sb.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) ShowTree(go.transform.GetChild(i).gameObject, depth + 1, sb);
    }

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        var player = new GamePlayer();
        string line;
        while (!SceneRunner.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Console.Write(player.Do(line)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }
}
