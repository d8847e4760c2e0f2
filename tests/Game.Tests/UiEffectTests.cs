/*
 * Checks the list pool: a released list comes back from Get empty and as the same object, while a
 * second Get meanwhile returns a different list.
 */
using System.Collections.Generic;
using UiEffect;
using Xunit;

public class UiEffectTests
{
    [Fact]
    public void ReleasedListComesBackEmpty()
    {
        var list = UiEffectListPool<int>.Get();
        list.Add(3);
        UiEffectListPool<int>.Release(list);
        var again = UiEffectListPool<int>.Get();
        Assert.Same(list, again);
        Assert.Empty(again);
        Assert.NotSame(again, UiEffectListPool<int>.Get());
    }
}
