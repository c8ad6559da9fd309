/*
 * Checks ListChecks.HasElements: a null list throws ArgumentNullException, an empty list gives
 * false and a list with one item gives true.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class ListChecksTests
{
    [Fact]
    public void NullThrowsAndEmptyIsFalse()
    {
        Assert.Throws<ArgumentNullException>(() => ListChecks.HasElements<int>(null));
        Assert.False(ListChecks.HasElements(new List<int>()));
        Assert.True(ListChecks.HasElements(new List<int> { 1 }));
    }
}
