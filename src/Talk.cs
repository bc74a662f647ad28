/*
 * Builds the guide dialogue tables once, when Instance is first read, and then serves lookups. The
 * file is a header line, speaker rows, a lone # line, then one row per spoken line; rows are
 * grouped by their step column into TalkData arrays in file order, while each line's text is
 * stored under its own id.
 */
using System.Collections.Generic;

/// <summary>
/// 新手引导的对话
/// (读取对话表Talk：第一部分是说话人的名字，#后是每一句话；同一引导步骤的话组成一段对话)
/// </summary>
public class Talk
{
    private static Talk instance;
    public static Talk Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Talk();
                instance.ReadInfo();
            }
            return instance;
        }
    }

    /// <summary>
    /// 一段对话
    /// </summary>
    public class TalkData
    {
        /// <summary>
        /// 每句话的编号
        /// </summary>
        public string[] talkID;
        /// <summary>
        /// 每句话的说话人头像（-1不显示）
        /// </summary>
        public string[] talkPic;
        /// <summary>
        /// 每句话的头像位置（0左 1右）
        /// </summary>
        public string[] talkPicDir;
    }

    /// <summary>
    /// 说话人的名字，与头像的顺序相同
    /// </summary>
    public string[] talkName;

    private Dictionary<string, TalkData> talkDatas = new Dictionary<string, TalkData>();
    private Dictionary<string, string> talkTxts = new Dictionary<string, string>();

    void ReadInfo()
    {
        string[] lines = MyTools.splitTxt(MyTools.loadTxt("Talk"));
        List<string> names = new List<string>();
        Dictionary<string, List<string[]>> steps = new Dictionary<string, List<string[]>>();
        int part = 0;
        //第0行是注释
        for (int i = 1; i < lines.Length; i++)
        {
            // A line of just # ends the speaker block; the extra i++ also skips the line after it,
            // so that line is never parsed.
            if (lines[i].Trim() == "#")
            {
                part++;
                i++;
                continue;
            }
            // Dialogue rows need five tab-separated columns; a short row throws
            // IndexOutOfRangeException, and a repeated id makes the text Add throw
            // ArgumentException.
            string[] info = lines[i].Split('\t');
            if (part == 0)
            {
                // Only the second column of a speaker row is kept, so talkName follows row order.
                names.Add(info[1]);
                continue;
            }
            //编号 引导步骤 头像 位置 内容
            talkTxts.Add(info[0], info[4]);
            if (!steps.ContainsKey(info[1]))
            {
                steps.Add(info[1], new List<string[]>());
            }
            steps[info[1]].Add(info);
        }
        talkName = names.ToArray();
        foreach (KeyValuePair<string, List<string[]>> step in steps)
        {
            TalkData data = new TalkData();
            data.talkID = new string[step.Value.Count];
            data.talkPic = new string[step.Value.Count];
            data.talkPicDir = new string[step.Value.Count];
            for (int i = 0; i < step.Value.Count; i++)
            {
                data.talkID[i] = step.Value[i][0];
                data.talkPic[i] = step.Value[i][2];
                data.talkPicDir[i] = step.Value[i][3];
            }
            talkDatas.Add(step.Key, data);
        }
    }

    /// <summary>
    /// 引导步骤的对话，这一步没有对话时返回null
    /// </summary>
    public TalkData getTalkData(string id)
    {
        TalkData data = null;
        talkDatas.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// 一句话的内容
    /// </summary>
    public string getTalkTxt(string id)
    {
        // An unknown id throws KeyNotFoundException, whereas getTalkData gives null.
        return talkTxts[id];
    }
}
