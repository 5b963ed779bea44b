/*
 * A named amount, such as Credits or Exp, that is held or granted.
 */
namespace Engine;

public class Resource
{
    public string Name;
    public double Count;
}
