/*
 * Gathers static helpers used across the game: cached vector, quaternion and colour constants,
 * Unix-time conversion, enum and MiniJSON parsing, DOTween wrappers, glyph-width line wrapping for
 * TextMesh, Transform position setters, and a stopwatch for timing code. Most helpers are
 * stateless. The exception is the single shared Stopwatch, which links CodeCountTimeStart and
 * CodeCountTimeEnd, so those two must be called as a pair. TextOfNewline, TextOfLine, TextOfLenth
 * and TextOfWidth each run the full TextHandle pass and pick one slot of its result. Each of those
 * calls therefore also rewrites the TextMesh's text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG;
using DG.Tweening;
using MiniJSON;

public static class Util {
    /// <summary>
    /// Each constant is built once as a readonly field and can be used in place of a new vector
    /// value. The Vector2 and Vector3 sets follow the same axis directions.
    /// </summary>
    public static readonly Vector3 Vector3Zero = new Vector3(0f, 0f, 0f);
    public static readonly Vector3 Vector3One = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 Vector3Left = new Vector3(-1f, 0f, 0f);
    public static readonly Vector3 Vector3Right = new Vector3(1f, 0f, 0f);
    public static readonly Vector3 Vector3Up = new Vector3(0f, 1f, 0f);
    public static readonly Vector3 Vector3Down = new Vector3(0f, -1f, 0f);
    public static readonly Vector3 Vector3Forward = new Vector3(0f, 0f, 1f);
    public static readonly Vector3 Vector3Back = new Vector3(0f, 0f, -1f);

    public static readonly Vector2 Vector2Zero = new Vector2(0f, 0f);
    public static readonly Vector2 Vector2One = new Vector2(1f, 1f);
    public static readonly Vector2 Vector2Left = new Vector2(-1f, 0f);
    public static readonly Vector2 Vector2Right = new Vector2(1f, 0f);
    public static readonly Vector2 Vector2Up = new Vector2(0f, 1f);
    public static readonly Vector2 Vector2Down = new Vector2(0f, -1f);

    public static readonly Quaternion Identity = new Quaternion(0f, 0f, 0f, 1f);
    public static readonly Color ColorWhite = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Same colour as ColorWhite but with alpha 0, so it is fully transparent.
    /// </summary>
    public static readonly Color ColorWhite0 = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Unix epoch in UTC, the base for both timestamp conversions below.
    /// </summary>
    public static readonly DateTime dateStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
 
    /// <summary>
    /// 获取(由0时0分0秒单位秒计算的)时间
    /// </summary>
    /// <param name="_time"></param>
    /// <returns></returns>
    public static DateTime GetTimer(long _time) {
        // Adds the seconds to the UTC epoch, then converts to the machine's local zone. For
        // example, 0 gives midnight on the epoch date shifted by the local offset.
        DateTime _totime = dateStart.AddSeconds(_time);
        return _totime.ToLocalTime();
    }
    /// <summary>
    /// 获取dateTime距离0时0分（GMT）的秒数
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public static int GetTimestamp(DateTime dateTime) {
        // Converts to UTC before subtracting the UTC epoch (a Local or Unspecified value is taken as
        // local time). Convert.ToInt32 rounds the seconds and throws OverflowException beyond
        // Int32 range.
        return System.Convert.ToInt32((dateTime.ToUniversalTime() - dateStart).TotalSeconds);
    }

    /*
       * 解析枚举名称的方法
       */
    public static T ParseEnum<T>(string value) {
        try {
            // The last argument makes matching ignore case. Enum.Parse also accepts numeric
            // strings.
            return (T)Enum.Parse(typeof(T), value, true);
        } catch {
            // Any failure, including a null or unknown name, returns default(T), which for an enum
            // is the member whose value is 0.
            return default(T);
        }
    }
    public static Dictionary<string, object> JsonToDic(string iJsonString) {
        // The `as` cast yields null when the JSON root is not an object, for example an array or a
        // number.
        Dictionary<string, object> data = Json.Deserialize(iJsonString) as Dictionary<string, object>;
        return data;
    }
    public static string DicToJson(Dictionary<string, object> iDic) {
        string json = string.Empty;
        // A null dictionary gives an empty string rather than a serialized null.
        if (iDic != null)
            return Json.Serialize(iDic);
        return json;
    }

    /// <summary>
    /// Single shared Stopwatch, so overlapping timings reset each other.
    /// </summary>
    static System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

    #region////////////////DoTween/////////////

    public static void DoTweenHandle(mITweenType itweenType, Ease easyType, float time, Vector3 targetVct, GameObject obj, TweenCallback callBack) {
        // This shorter overload always uses local space, with no delay and no yoyo.
        DoTweenHandle(itweenType, easyType, time, targetVct, obj, true, 0f, false, callBack);
    }
    public static void DoTweenHandle(mITweenType itweenType, Ease easyType, float time, Vector3 targetVct, GameObject obj, bool isLocal = false, float delay = 0, bool isYoyo = false, TweenCallback callBack = null) {
         Tween mTween = null;
        switch (itweenType) {
            case mITweenType.MoveTo:
                if (isLocal) {
                    mTween = obj.transform.DOLocalMove(targetVct, time);
                }
                else {
                    mTween = obj.transform.DOMove(targetVct, time);
                }
            break;
            case mITweenType.MoveAdd:
                if (isLocal) {
                    // The relative target is fixed from the current position at call time. For
                    // example, localPosition (1,0,0) plus (0,2,0) tweens to (1,2,0).
                    targetVct = targetVct + obj.transform.localPosition;
                    mTween = obj.transform.DOLocalMove(targetVct, time);
                }
                else {
                    targetVct = targetVct + obj.transform.position;
                    mTween = obj.transform.DOMove(targetVct, time);
                }
            break;
            case mITweenType.RotateTo:
                if (isLocal) {
                    mTween = obj.transform.DOLocalRotate(targetVct, time);
                }
                else {
                    mTween = obj.transform.DORotate(targetVct, time);
                }
            break;
            case mITweenType.RotateAdd:
                if (isLocal) {
                    // Adds to the current Euler angles, so the tween aims at an absolute angle
                    // computed once at call time.
                    targetVct = targetVct + obj.transform.localEulerAngles;
                    mTween = obj.transform.DOLocalRotate(targetVct, time);
                }
                else {
                    targetVct = targetVct + obj.transform.eulerAngles;
                    mTween = obj.transform.DORotate(targetVct, time);
                }
            break;
            case mITweenType.ScaleTo:
                // DOScale always works on localScale, so isLocal has no effect here.
                mTween = obj.transform.DOScale(targetVct, time);
            break;
        }

        // Passing true to SetUpdate makes the tween ignore Time.timeScale, so it keeps running
        // while the game is paused.
        mTween.SetUpdate(true);
        mTween.SetEase(easyType);
        // A delay of 0 leaves the tween's default delay in place.
        if (delay != 0)
            mTween.SetDelay(delay);
        if (isYoyo)
            mTween.SetLoops(-1, LoopType.Yoyo);
        if (callBack != null)
            mTween.OnComplete(callBack);
    }

    public static void DoTweenKill(GameObject obj, bool complete = false) {
        // Kills every tween targeting this transform. When complete is true, each tween jumps to
        // its end state first.
        obj.transform.DOKill(complete);
    }
    #endregion

    #region/////////////////textMesh文本框里的字符自动换行 按长度/////////////////
    public static void AlphaTo(GameObject obj, float fromA, float toB, float time, ObjAlphaTo.AlphaCompleteEvent evt = null) {
        // Adds a new ObjAlphaTo component on every call, so repeated calls leave several
        // components on the object.
        ObjAlphaTo _scirpt = obj.AddComponent<ObjAlphaTo>();
        _scirpt.changeAlpha(fromA, toB, time, evt);
    }
    public static void AlphaLoop(GameObject obj, float fromA, float toB, float time) {

    }
    /// <summary>
    /// 返回处理好的字符串
    /// </summary>
    /// <param name="textMesh"></param>
    /// <param name="text"></param>
    /// <param name="lineWidth"></param>
    /// <returns></returns>
    public static string TextOfNewline(TextMesh textMesh, string text, int lineWidth) {
        // Slot 0 is the wrapped string.
        return TextHandle(textMesh, text, lineWidth)[0];
    }
    /// <summary>
    /// 获取行数
    /// </summary>
    /// <param name="textMesh"></param>
    /// <param name="text"></param>
    /// <param name="lineWidth"></param>
    /// <returns></returns>
    public static int TextOfLine(TextMesh textMesh, string text, int lineWidth) {
        return int.Parse(TextHandle(textMesh, text, lineWidth)[1]);
    }
    /// <summary>
    /// 获取字符串长度
    /// </summary>
    public static int TextOfLenth(TextMesh textMesh, string text, int lineWidth) {
        return int.Parse(TextHandle(textMesh, text, lineWidth)[2]);
    }
    /// <summary>
    /// 获取宽度
    /// </summary>
    /// <returns></returns>
    public static int TextOfWidth(TextMesh textMesh, string text, int lineWidth) {
        return int.Parse(TextHandle(textMesh, text, lineWidth)[3]);
    }

    /// <summary>
    /// 返回字符处理的全部参数字符串
    /// [字符串,行数,长度,宽度]
    /// </summary>
    /// <param name="textMesh"></param>
    /// <param name="text"></param>
    /// <param name="lineWidth"></param>
    /// <returns></returns>
    public static string[] TextHandle(TextMesh textMesh, string text, int lineWidth) {
        string[] Strvalue = new string[4];
        
        Font font = textMesh.font;
        // Loads the glyphs at this size and style into the font texture. GetCharacterInfo relies
        // on those glyphs being present, so this call must come first.
        font.RequestCharactersInTexture(text, textMesh.fontSize, textMesh.fontStyle);
        CharacterInfo characterInfo;
        float charLenth = 0;
        float _TextLenth = 0;
        string str = string.Empty;
        int lineCout = 1;
        for (int i = 0; i < text.Length; i++) {
            // The width is checked before the next character is added, so a line ends only after
            // it has passed lineWidth. With glyphs 10 wide and lineWidth 25, the check trips after
            // three characters (30 > 25), so each line holds three.
            if (charLenth > lineWidth) {
                charLenth = 0;
                str += "\n";
                lineCout++;
            }
            font.GetCharacterInfo(text[i], out characterInfo, textMesh.fontSize);
            charLenth += characterInfo.width;
            // Total width of all glyphs; it is not reset at line breaks.
            _TextLenth += characterInfo.width;
            str += text[i].ToString();
        }
        // Writes the wrapped text into the TextMesh as a side effect of every call.
        textMesh.text = str;
        Strvalue[0] = str;
        Strvalue[1] = lineCout.ToString();
        // Slot 2 is the character count of the input, which does not include any inserted line
        // breaks.
        Strvalue[2] = text.Length.ToString();
        Strvalue[3] = _TextLenth.ToString();
        return Strvalue;
    }
    #endregion

    #region transform位置信息 方便写法
    public static void SetLocalX(this Transform t, float x) {
        t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
    }

    public static void SetLocalY(this Transform t, float y) {
        t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
    }

    public static void SetLocalZ(this Transform t, float z) {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, z);
    }

    public static void SetX(this Transform t, float x) {
        t.position = new Vector3(x, t.position.y, t.position.z);
    }

    public static void SetY(this Transform t, float y) {
        t.position = new Vector3(t.position.x, y, t.position.z);
    }

    public static void SetZ(this Transform t, float z) {
        t.position = new Vector3(t.position.x, t.position.y, z);
    }

    public static void SetBoxColliderCenterZ(this BoxCollider b, float z) {
        b.center = new Vector3(b.center.x, b.center.y, z);
    }
    #endregion

    #region 代码计时
    public static void CodeCountTimeStart() {
        sw.Reset();
        sw.Start();
        // Logs immediately after a reset, so the reported start value is normally 0 ms.
        Debug.Log("<color=#FFFF00>代码计时开始:</color> " + "<color=#66CC00>" + sw.ElapsedMilliseconds + "ms</color>");
    }

    public static void CodeCountTimeEnd() {
        sw.Stop();
        Debug.Log("<color=#FFFF00>代码计时结束:</color> " + "<color=#FF0000>" + sw.ElapsedMilliseconds + "ms</color>");
    }
    #endregion

    public static bool CheckValue(int value, int min, int max) {
        // The range is half-open: min is included and max is excluded. With min 0 and max 5, the
        // value 4 passes and 5 fails.
        return (value >= min && value < max) ? true : false;
    }

    public static T GetLast<T>(this List<T> list) {
        // An empty list asks for index -1, which makes the List indexer throw
        // ArgumentOutOfRangeException.
        return list[list.Count - 1];
    }

}
/// <summary>
/// Chooses which transform property DoTweenHandle animates. The "Add" members are relative to the
/// value at call time.
/// </summary>
public enum mITweenType {
    MoveTo,
    MoveAdd,

    RotateTo,
    RotateAdd,

    ScaleTo
}
