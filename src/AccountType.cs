/// <summary>
/// Account kinds with explicit values: 0 to 5 carry comments, then TYPE1 to TYPE10 take 11 to 20,
/// skipping 6 to 10.
/// </summary>
public enum AccountType
{
    ANONYMOUS = 0,      //匿名主页
    REGISTERED = 1,     //本品牌登录
    SINA_WEIBO = 2,     //新浪微博登录
    QQ = 3,             //QQ登录
    QQ_WEIBO = 4,       //腾讯微博登录
    ND91 = 5,           //91账号登录
    TYPE1 = 11,
    TYPE2 = 12,
    TYPE3 = 13,
    TYPE4 = 14,
    TYPE5 = 15,
    TYPE6 = 16,
    TYPE7 = 17,
    TYPE8 = 18,
    TYPE9 = 19,
    TYPE10 = 20
}
