/*
 * Callback given the map screen and a special map object, as Castle's.
 */
namespace Garveto
{
    public delegate void MoveOnAction(GameScreen mapParent, SpecialObjectsMap o);
}
