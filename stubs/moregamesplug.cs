// Stand-in for the "more games" ad link (moregamesplug): it would open the maker's store page; here it only says it was asked.
using UnityEngine;

public class moregamesplug
{
    public static void moregamesb() { Engine.Out.WriteLine("more games: the store page was asked for"); }
}
