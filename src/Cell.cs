namespace Garveto
{
    /// <summary>
    /// One tile reached by MapCalculator.DeterminePath: its position, the cost of the route to it,
    /// the rounds it still waits before it activates, and the cell it was reached from.
    /// </summary>
    public class Cell
    {
        public int x;
        public int y;
        public int path;
        public Cell father;
        private int wait;

        public Cell(int x, int y, int path, int wait, Cell father, Direction direction)
        {
            this.x = x;
            this.y = y;
            this.path = path;
            this.wait = wait;
            this.father = father;
        }

        /// <summary>
        /// Counts one round down; true in the round the wait reaches 0, so a cell that costs 3
        /// activates in its third round.
        /// </summary>
        public bool Activate()
        {
            wait--;
            return wait == 0;
        }

        public bool CheckFatherForNull()
        {
            return father == null;
        }

        /// <summary>
        /// Cells are equal by position alone, so a list keeps one entry per tile.
        /// </summary>
        public override bool Equals(object obj)
        {
            Cell cell = obj as Cell;
            return cell != null && cell.x == x && cell.y == y;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode();
        }
    }
}
