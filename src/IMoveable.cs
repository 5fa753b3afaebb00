namespace Garveto
{
    /// <summary>
    /// A map object that acts when a stepping hero is moved on its tile.
    /// </summary>
    public interface IMoveable
    {
        bool isMovedOn(Hero hero, int[] coor);
        void Act(GameScreen mapParent);
    }
}
