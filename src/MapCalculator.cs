namespace Garveto
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System.IO;

    /// <summary>
    /// The map calculator.
    /// </summary>
    internal class MapCalculator 
    {
        /// <summary>
        /// The map.
        /// </summary>
        public int[,] map;

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int rows;

        /// <summary>
        /// The number of columns.
        /// </summary>
        public int cols;

        /// <summary>
        /// The list of forbidden.
        /// </summary>
        public List<int> forbidden;

        /// <summary>
        /// Initializes a new instance of the <see cref="MapCalculator"/> class.
        /// </summary>
        /// <param name="Picture">
        /// The picture.
        /// </param>
        /// <param name="csvfile">
        /// The csvfile.
        /// </param>
        public MapCalculator(Texture2D Picture, string csvfile)
        {
            // The grid size comes from the picture at 40 pixels per tile; a 1600x1200 picture
            // gives 30 rows and 40 columns.
            this.rows = Picture.Height / 40;
            this.cols = Picture.Width / 40;
            this.map = new int[this.rows, this.cols];
            // Each line of the file is one grid row of ';'-separated integer tile types. More
            // lines or fields than the picture allows throws IndexOutOfRangeException, and a
            // non-number throws FormatException.
            string[] lines = File.ReadAllLines(csvfile);
            this.CreateMap(lines);
            // forbidden starts out empty, so every tile type can be walked until callers add to
            // it.
            this.forbidden = new List<int>();
        }

        /// <summary>
        /// Method for creating map from lines.
        /// </summary>
        /// <param name="lines">
        /// The lines.
        /// </param>
        private void CreateMap(string[] lines)
        {
            for (int i = 0; i < lines.Length; i++)
            {
                string[] numbers = lines[i].Split(new[] { ';' });
                for (int j = 0; j < numbers.Length; j++)
                {
                    // Cells that the file leaves out keep the default value 0.
                    this.map[i, j] = System.Convert.ToInt32(numbers[j]);
                    Console.Out.Write(this.map[i, j] + " ");
                }

                Console.WriteLine(string.Empty);
            }
        }

        /// <summary>
        /// The determine path.
        /// </summary>
        /// <param name="startX">
        /// The start x.
        /// </param>
        /// <param name="startY">
        /// The start y.
        /// </param>
        /// <param name="endX">
        /// The end x.
        /// </param>
        /// <param name="endY">
        /// The end y.
        /// </param>
        /// <param name="obstacles">
        /// The obstacles.
        /// </param>
        /// <param name="player">
        /// The player.
        /// </param>
        /// <returns>
        /// List of coordinates.
        /// </returns>
        public List<int[]> DeterminePath(int startX, int startY, int endX, int endY, List<int[]> obstacles, Player player)
        {
            var comparator = new Comparator();
            List<int[]> path = new List<int[]>();

            // Board for visited cells.
            bool[,] visited = new bool[this.rows, this.cols];
            for (int i = 0; i < this.rows; i++)
            {
                for (int j = 0; j < this.cols; j++)
                {
                    visited[i, j] = false;
                }
            }

            // we need Lists, as we have to modify it surely, we could of course do this with an array, but it will cost us: performance. So Lists are chosen
           
            List<Cell> cells = new List<Cell>();
            List<Cell> nextCells = new List<Cell>();
            
            // creation of the start cell - which path is zero, hence no tiles visited
            cells.Add(new Cell(startX, startY, 0, 1, null, Direction.Null));
           
            Cell temp; //buffer cell, which we will create in reiterated calculations
            
            //cells which we activated in this reiteration
            List<int[]> currList = new List<int[]>();

            //if we have some cells to check, but havent find off adding cells, we have just have to check the ones we have, if any activates, then it stops
            while (cells.Count != 0)
            {
                currList.Clear(); // for activated cells

                for (int i = 0; i < cells.Count; i++)
                {
                    
                    Cell curr = cells[i];

                    /*
                     * For an activated cell each of the four neighbours is checked:
                     *          1) the neighbour has not been visited yet,
                     *          2) its type is not a forbidden one,
                     *          3) there is no obstacle on it (other people),
                     *          4) it is not hidden by the fog of war.
                     */

                    if (curr.Activate()) 
                    {
                        currList.Add(new[] { curr.x, curr.y });

                        // up
                        if (curr.x > 0 && !visited[curr.x - 1, curr.y]
                            && !this.forbidden.Contains(this.map[curr.x - 1, curr.y]))
                        {
                            // Obstacles are matched by value through the Comparator, since int
                            // arrays would otherwise be compared by reference.
                            if (!(obstacles.Contains(new[] { curr.x - 1, curr.y }, comparator)
                                  || player.checkIfCovered(curr.x - 1, curr.y)))
                            {
                                currList.Add(new[] { curr.x - 1, curr.y });

                                // new unvisited cells
                                temp = new Cell(curr.x - 1, curr.y, curr.path + this.map[curr.x - 1, curr.y] + 1, this.map[curr.x - 1, curr.y] + 1, curr, Direction.Up);

                                // adding cell or keeping the shorter path to it
                                this.checkForMatchingCellsAndAdd(nextCells, temp);
                            }
                        }

                        // left
                        if (curr.y > 0 && !visited[curr.x, curr.y - 1]
                             && !this.forbidden.Contains(this.map[curr.x, curr.y - 1]))
                        {
                            if (!(obstacles.Contains(new[] { curr.x, curr.y - 1 }, comparator)
                                  || player.checkIfCovered(curr.x, curr.y - 1)))
                            {
                                temp = new Cell(curr.x, curr.y - 1, curr.path + this.map[curr.x, curr.y - 1] + 1, this.map[curr.x, curr.y - 1] + 1, curr, Direction.Left);
                                currList.Add(new[] { curr.x, curr.y - 1 });
                                this.checkForMatchingCellsAndAdd(nextCells, temp);
                            }
                        }

                        // down
                        if (curr.x < this.rows - 1 && !visited[curr.x + 1, curr.y]
                            && !this.forbidden.Contains(this.map[curr.x + 1, curr.y]))
                        {
                            if (!(obstacles.Contains(new[] { curr.x + 1, curr.y }, comparator)
                                  || player.checkIfCovered(curr.x + 1, curr.y)))
                            {
                                temp = new Cell(curr.x + 1, curr.y, curr.path + this.map[curr.x + 1, curr.y] + 1, this.map[curr.x + 1, curr.y] + 1, curr, Direction.Down);
                                currList.Add(new[] { curr.x + 1, curr.y });
                                this.checkForMatchingCellsAndAdd(nextCells, temp);
                            }
                        }

                        // right
                        if (curr.y < this.cols - 1 && !visited[curr.x, curr.y + 1]
                           && !this.forbidden.Contains(this.map[curr.x, curr.y + 1]))
                        {
                            if (!(obstacles.Contains(new[] { curr.x, curr.y + 1 }, comparator)
                                  || player.checkIfCovered(curr.x, curr.y + 1)))
                            {
                                temp = new Cell(curr.x, curr.y + 1, curr.path + this.map[curr.x, curr.y + 1] + 1, this.map[curr.x, curr.y + 1] + 1, curr, Direction.Right);
                                currList.Add(new[] { curr.x, curr.y + 1 });

                                this.checkForMatchingCellsAndAdd(nextCells, temp);
                            }
                        }
                    }
                    else
                    {
                        nextCells.Add(curr);
                    }
                }

                // check if there is our final cell - which means that we have just found a path
                for (int i = 0; i < nextCells.Count; i++)
                {
                    Cell curr = nextCells[i];
                    
                    // The end is checked only after all neighbours have been generated, so of
                    // several routes reaching it in the same round, the first one in nextCells wins.
                    if (curr.x == endX && curr.y == endY)
                    {
                        path.Clear();
                        // The start cell is left out because the loop stops at the cell with no
                        // father; coordinates are stored as {y, x}.
                        while (!curr.CheckFatherForNull())
                        {
                            path.Add(new[] { curr.y, curr.x });
                            curr = curr.father;
                        }

                        path.Reverse();

                        return path;
                    }
                }

                // mark cells activated in this iteration as visited.
                for (int i = 0; i < currList.Count; i++)
                {
                    visited[currList[i][0], currList[i][1]] = true;
                }

                // Without the copy, clearing nextCells would also empty cells.
                cells = new List<Cell>(nextCells);
                nextCells.Clear();
            }

            return null; // if there is no awailable path then null, so that player will show, that there is no path
        }

        /// <summary>
        /// Adds the cell to the list, or replaces the matching cell when the new path is shorter.
        /// </summary>
        /// <param name="nextCells">
        /// The cells for the next round.
        /// </param>
        /// <param name="temp">
        /// The temp.
        /// </param>
        private void checkForMatchingCellsAndAdd(List<Cell> nextCells, Cell temp)
        {
            // Contains and Find depend on Cell.Equals, which the comment on this method takes to
            // match cells by position, keeping one entry per tile. When the totals are equal, the
            // earlier entry stays.
            if (!nextCells.Contains(temp))
            {
                nextCells.Add(temp);
            }
            else
            {
                Cell c = nextCells.Find(cell => cell.Equals(temp));

                if (temp.path < c.path)
                {
                    nextCells.Remove(c);
                    nextCells.Add(temp);
                }
            }
        }
    }
}
