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
        return new MyPair<T1, T2>(first, second);
    }
}

/// <summary>
/// Two values held together, as the level generator's breadth-first search queues grid cells.
/// </summary>
public class MyPair<T1, T2>
{
    public T1 First { get; set; }
    public T2 Second { get; set; }

    public MyPair(T1 first, T2 second)
    {
        First = first;
        Second = second;
    }
}
