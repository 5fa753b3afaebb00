/*
 * Grid directions, with Null for none, as Cell's constructor takes.
 */
namespace Garveto
{
    public enum Direction { Null, Up, Left, Down, Right }
}
