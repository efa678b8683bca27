#region Namespaces


#endregion


/// <summary>
/// Shortcut so type arguments come from the arguments, e.g. MyPair.New(1, "a") gives MyPair&lt;int,
/// string&gt;.
/// </summary>
public static class MyPair
{
    //Generic method like concept in C++
    public static MyPair<T1, T2> New<T1, T2>(T1 first, T2 second)
    {
        MyPair<T1, T2> pair = new MyPair<T1, T2>(first, second);
        return pair;
    }
}
