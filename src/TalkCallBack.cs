/// <summary>
/// Interface with one parameterless talkfinish callback returning void.
/// </summary>
public interface TalkCallBack
{
    void talkfinish();
}
