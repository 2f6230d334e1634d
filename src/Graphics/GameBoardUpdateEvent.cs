using System;
using IxroMex.Core;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The board has been renewed and the match goes on; listeners read the board as it is now.
    /// </summary>
    public class GameBoardUpdateEvent : EventArgs
    {
        public readonly Board board;

        public GameBoardUpdateEvent(Board board)
        {
            this.board = board;
        }
    }
}
