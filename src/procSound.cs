/*
 * Owns one AudioSource per audio channel and plays, stops and fades them, loading clips from
 * Resources under a per-channel folder. InitData must run before playback to set looping and clear
 * the BGM name. defVolume records each channel's base level, which fades, resets and new BGM
 * return to.
 */
using UnityEngine;
using DG.Tweening;

public class procSound : MonoBehaviour
{
    const string RESFLD = "Assets/Resources/";    //ResourcesファルダTrack
    const string SNDFLD_BASE = "sound/";          //ファルダ根っこ

    [SerializeField]
    public AudioSource[] Ads = new AudioSource[CommDef.AKbn.SIZE];

    private string playingBgm;
    /// <summary>
    /// Indexed by channel number, so the CommDef.AKbn values must follow this folder order.
    /// </summary>
    string[] fld = { "sound/bgm/", "sound/gui/", "sound/effect/", "sound/voice/" };
    float[] defVol = new float[CommDef.AKbn.SIZE];
    Tweener[] twnFade = new Tweener[CommDef.AKbn.SIZE];

    //最初のＩｎｉｔ
    public void InitData()
    {
        playingBgm = "";
        Ads[CommDef.AKbn.BGM].loop = true;     //BGM
        Ads[CommDef.AKbn.GUI].loop = false;    //SE
        Ads[CommDef.AKbn.EFF].loop = false;    //SE
        Ads[CommDef.AKbn.VOI1].loop = false;    //SE
    }

    ///////////サウンドの基底部分/////////////
    //デフォルトボリューム
    public void defVolume(int kbn, float vol)
    {
        defVol[kbn] = vol;
        Ads[kbn].volume = defVol[kbn];
    }

    /* 強制的にＴｗｅｅｎＫｉｌｌ */
    public void volumeReset(int kbn)
    {
        // Kill(true) completes a running fade before removing it; the volume is then set to the
        // base level either way.
        if (twnFade[kbn]!=null && twnFade[kbn].IsActive() && twnFade[kbn].IsPlaying())
        {
            twnFade[kbn].Kill(true);
        }
        Ads[kbn].volume = defVol[kbn];
    }

    //ＳＥ的なやつをならすやつ
    public void PlayEffect(int kbn, AudioClip adClip)
    {
        // PlayOneShot overlaps clips on the same source, so effects do not cut each other off.
        Ads[kbn].PlayOneShot(adClip);
    }

    //ＳＥ的なやつをならすやつ
    public void PlayEffectOnLoad(int kbn, string fname)
    {
        Ads[kbn].PlayOneShot(GetAudioClip(kbn, fname));
    }

    /* サウンド再生中か */
    public bool CheckPlayng(int akbn)
    {
        return Ads[akbn].isPlaying;
    }

    ////////////////ResourcesからAudioClipを得る////////
    public AudioClip GetAudioClip(int akbn, string fname)
    {
        return Resources.Load<AudioClip>(fld[akbn] + fname);
    }

    ////////////////////////////////////
    /* サウンドストップ */
    public void StopSound(int kbn)
    {
        if (!Ads[kbn].isPlaying) return;
        Ads[kbn].Stop();
        // Clearing the name lets PlayBgm start the same track again. A BGM source that is not
        // playing keeps its name.
        if (kbn.Equals(CommDef.AKbn.BGM)) playingBgm = "";
    }

    /* ＧＵＩ以外の音のストップ */
    public void StopAllSound()
    {
        for (int i = 0; i < CommDef.AKbn.SIZE; i++)
        {
            if (i.Equals(CommDef.AKbn.GUI)) continue;
            StopSound(i);
        }
    }

    ////////////////ＢＧＭの変更////////////
    #region//フェードの処理
    public void Fading(int kbn, float vol, float delay)
    {
        // An earlier fade on the channel is stopped; the new tween is stored so volumeReset can stop it later.
        twnFade[kbn]?.Kill();
        twnFade[kbn] = Ads[kbn].DOFade(vol, delay);
    }

    public void Fading(int kbn, float delay)
    {
        twnFade[kbn]?.Kill();
        twnFade[kbn] = Ads[kbn].DOFade(defVol[kbn], delay);
    }

    public void FadeOut(int kbn, float delay)
    {
        twnFade[kbn]?.Kill();
        // Starting from the base level means a fade-out always runs from that level down to
        // silence.
        Ads[kbn].volume = defVol[kbn];
        twnFade[kbn] = Ads[kbn].DOFade(0f, delay);
    }
    #endregion

    /* BGM変更（次を選択するとき） */
    public void PlayBgm(string fname, float FadeDelay = 0f)
    {
        /* 同じＢＧＭは無視 */
        if (fname.Equals(playingBgm)) return;

        StopSound(CommDef.AKbn.BGM);
        Ads[CommDef.AKbn.BGM].clip = GetAudioClip(CommDef.AKbn.BGM, fname);
        Ads[CommDef.AKbn.BGM].Play();
        // The track starts silent and fades to its base level over FadeDelay; with the default of
        // 0 it reaches that level at once.
        Ads[CommDef.AKbn.BGM].volume = 0f;
        Fading(CommDef.AKbn.BGM, defVol[CommDef.AKbn.BGM], FadeDelay);
        playingBgm = fname;
    }

    /* サウンドファイルの存在確認 */
    public bool SndFileExist(int akbn, string fname)
    {
        // Asks Resources, as GetAudioClip loads it, so any sound file type counts in a built player too.
        return GetAudioClip(akbn, fname) != null;
    }

}
