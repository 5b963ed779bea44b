/*
 * A kind of Winning that adds no fields of its own.
 */
namespace Engine;

public class ConditionalGrantResult : Winning
{
}
