/*
 * Holds a board layout as rows of tile types that may differ in length, and builds a Board from
 * it. Cells past the end of a shorter row are read as Hollow.
 */
using System;
using IxroMex.Core;
using UnityEngine;

namespace IxroMex.Config
{
	[CreateAssetMenu(fileName="Board.asset", menuName="Board Configuration")]
	public class BoardConfig : ScriptableObject
	{
		public TileRow[] rows;

		[ContextMenu("NormalizeBoard")]
		public void NormalizeBoard()
		{
			int rows = Rows;
			int cols = Columns;

			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					// Each row gets a new array of Columns default-valued entries, which makes all
					// rows equal in length but discards their earlier contents.
					this.rows[r].data = new TileType[cols];
				}
			}
		}

		public int Rows
		{
			get { return rows.Length; }
		}

		public int Columns
		{
			get {
				// The width is the longest row, or 0 when there are no rows.
				int result = 0;
				foreach(TileRow row in rows)
					if (result < row.data.Length)
						result = row.data.Length;
				return result;
			}
		}

		public TileType this[int r, int c]
		{
			get {
				TileRow row = rows[r];
				// Pads short rows: a 3-long row in a 5-column board gives Hollow at columns 3 and
				// 4.
				return (c < row.data.Length) ? row.data[c] : TileType.Hollow;
			}
		}

		public Board GenerateBoard()
		{
			Board board = new Board();
			for (int r = 0; r < Rows; r++)
			{
				for (int c = 0; c < Columns; c++)
				{
					board.SetTile(r, c, this[r, c]);
				}
			}
			return board;
		}

		[Serializable]
		public struct TileRow
		{
			public TileType[] data;

			public TileRow(TileType[] data)
			{
				this.data = data;
			}
		}
	}
}
