// 팩 k 의 춤: 1001 + 3k ~ 1003 + 3k
public enum E_InAppDance
{
    Running,
    W_W,
    Arm,
    Thrower,
    Master
}
