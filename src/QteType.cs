public enum QteType : byte
{
    OrderClick,             //顺序点击
    ContinuousClick,        //连续点击
    OneClick,               //一键通关
}
