/*
 * A scatter win that also records whether double experience was added.
 */
namespace Engine;

public class WinningIndependantScatter : WinningScatter
{
    public bool DoubleExpAdded;
}
