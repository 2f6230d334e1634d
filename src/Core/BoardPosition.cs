using System;

namespace IxroMex.Core
{
    /// <summary>
    /// A cell's row and column. Positions with the same row and column are equal, so a fresh one
    /// finds its tile in the board's map.
    /// </summary>
    public struct BoardPosition : IEquatable<BoardPosition>
    {
        public readonly int row;
        public readonly int col;

        public BoardPosition(int row, int col)
        {
            this.row = row;
            this.col = col;
        }

        public bool Equals(BoardPosition other)
        {
            return row == other.row && col == other.col;
        }

        public override bool Equals(object obj)
        {
            return obj is BoardPosition && Equals((BoardPosition)obj);
        }

        public override int GetHashCode()
        {
            return row * 397 ^ col;
        }

        public override string ToString()
        {
            return "(" + row + ", " + col + ")";
        }
    }
}
