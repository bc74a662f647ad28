/// <summary>
/// 音乐音效序号，与Music.playMusic/playSound的分支一一对应
/// </summary>
public class MusicIndex
{
    /// <summary>
    /// 背景音乐
    /// </summary>
    public enum Music
    {
        /// <summary>
        /// Values count from 0 in declaration order, so starMusic is 0 and bg_boss is 4; inserting
        /// a member shifts every later index.
        /// </summary>
        starMusic,
        bg_chapter1,
        bg_chapter2,
        bg_chapter3,
        bg_boss
    }

    /// <summary>
    /// 音效
    /// </summary>
    public enum Sound
    {
        /// <summary>
        /// sdClick is 0 and sdExit is 1, matching the playSound(0) calls on taps and the
        /// playSound(1) calls on scene changes.
        /// </summary>
        sdClick,
        sdExit,
        sdLvup,
        sdGet,
        sdBweigai0,
        sdChangxing0,
        sdMinjie0,
        sdGuangzu0,
        sdZhongxun0,
        sdBweigai1,
        sdChangxing1,
        sdMinjie1,
        sdGuangzu1,
        sdZhongxun1,
        sdLv1,
        sdLv2,
        sdLv3,
        sdLv4,
        sdLv5,
        sdRestrain1,
        sdRestrain2,
        sdRestrain3,
        sdRestrain4,
        sdRestrain5,
        sdWin,
        sdFail,
        sdFlop,
        sdGDup,
        sdAllget,
        sdShop,
        sdRelife,
        sdWarning
    }
}
