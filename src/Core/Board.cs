/*
 * Holds a grid of tiles keyed by row and column, answers queries over them, and passes tile
 * changes on to registered listeners. SetTile adds tiles one at a time and grows the Rows and
 * Columns bounds, and any position without a stored tile reads as a new Hollow tile. FindRoute
 * looks for a link of up to three straight segments across empty cells. FindMove and HasMoreMove
 * test every ordered pair of tiles with FindRoute, and Shuffle swaps tile positions until such a
 * move exists.
 */
using UnityEngine;
using System.Collections.Generic;
using Gamelogic.Extensions.Algorithms;

namespace IxroMex.Core {
/* Board 의 역할
 * 
 * Q. Tile 들을 어떻게 관리하는가?
 * A. Tile 을 row, col로 인덱싱할 수 있는 class 를 두고, Board 내에서는 이를 통해 관리한다.
 */
public class Board : ITileChangeListener {
	/// <summary>
	/// One past the largest index given to SetTile; these bounds only grow.
	/// </summary>
	private int rows = 0;
	private int columns = 0;

	private Dictionary<BoardPosition, Tile> tileMap;
	private List<ITileChangeListener> listeners;
	
	public Board() {
		tileMap = new Dictionary<BoardPosition, Tile>();
		listeners = new List<ITileChangeListener>();
	}

	public int Rows { get { return rows; } }
	public int Columns { get { return columns; } }

	public Tile this[BoardPosition pos] {
		get {
			// A missing position, including one outside the board such as row -1, yields a new
			// Hollow tile that the indexer does not store, so two reads of one empty cell give
			// different objects.
			try {
				return tileMap[pos];
			}
			catch (KeyNotFoundException) {
				return new Tile(this, TileType.Hollow, pos.row, pos.col);
			}
		}
	}
	public Tile this[int r, int c] {
		get { return this[new BoardPosition(r,c)]; }
	}
	
	#region IBoard 인터페이스
	public void SetTile(int row, int column, TileType tileType) {
		if (row < 0 || column < 0) {
			throw new System.ArgumentException("Require non-negative values");
		}
		// Setting (2,5) on an empty board makes Rows 3 and Columns 6, so tiles may be set in any
		// order.
		if (row >= rows) {
			rows = row + 1;
		}
		if (column >= columns) {
			columns = column + 1;
		}

		Tile tile = new Tile(this, tileType, row, column);
		// Dictionary.Add throws on a position that already holds a tile, and by then the bounds
		// have already grown.
		tileMap.Add(tile.position, tile);
	}

	public void Update(Game game, GameUpdate updateType) {
		foreach (Tile tile in tileMap.Values) {
			// 보드의 타일들을 순회하면서 아이템의 Update()를 호출
			List<IItemAttachable> items = tile.GetItems<IItemAttachable>();
			foreach (IItemAttachable item in items) {
				item.Update(tile, game, updateType);
			}
		}
	}
	#endregion
	
	#region 핵심 로직
	// 아이템 등 타일 오브젝트의 모든 변경을 Listen한다.
	public void AddListener(ITileChangeListener listener) {
		listeners.Add(listener);
	}

	public void RemoveListener(ITileChangeListener listener) {
		listeners.Remove(listener);
	}

	/// <summary>
	/// Tiles report here, and the board passes each change unchanged to every registered listener
	/// in the order they were added.
	/// </summary>
	public void OnTileChanged(Tile tile, TileChanges change, IItemAttachable item, ItemType causePower) {
		foreach (var listener in listeners) {
			listener.OnTileChanged(tile, change, item, causePower);
		}
	}
	
	/// <summary>
	/// Only Normal tiles count. With 8 Normal tiles of which 2 are empty the result is 0.25, and
	/// with no Normal tiles it computes 0 divided by 0 as a float, giving NaN.
	/// </summary>
	public float GetClearanceRatio() {
		int total = 0;
		int empty = 0;
		foreach (var tile in tileMap.Values) {
			if (tile.type == TileType.Normal)
				total += 1;
			if (tile.type == TileType.Normal && tile.IsEmpty)
				empty += 1;
		}
		return ((float)empty / total);
	}

	/// <summary>
	/// Counts tiles holding at least one T, not items, so a tile with two T items adds one.
	/// </summary>
	public int CountItems<T>() where T : class, IItemAttachable {
		int count = 0;
		foreach (var tile in tileMap.Values) {
			if (tile.ContainItem<T>() == true)
				++count;
		}
		return count;
	}

	public bool ContainItem<T>() where T : class, IItemAttachable {
		foreach (var tile in tileMap.Values) {
			if (tile.ContainItem<T>() == true)
				return true;
		}
		return false;
	}

	public bool ContainItem(string itemGroup) {
		foreach (var tile in tileMap.Values) {
			if (tile.ContainItem(itemGroup) == true)
				return true;
		}
		return false;
	}

	public int CountItems(MatchingSetting itemGroup) {
		int count = 0;
		foreach (var tile in tileMap.Values) {
			MatchingItemBase item = tile.FindItem<MatchingItemBase>();
			if (item != null && itemGroup.Match(item.itemId.group)) {
				++count;
			}
		}
		return count;
	}

	/**
	 * 위치가 다른 서로 다른 타일의 쌍을 포함
	 */
    public TilePair FindMove(bool ignoreLock) {
        // Pairs are tried in both orders, so the cost grows with the square of the tile count, and
        // the first matchable pair with a route is returned.
        TilePair pair = new TilePair();
        foreach (var a in tileMap.Values) {
            foreach (var b in tileMap.Values) {
                if (a == b)
                    continue;
                if (a.MatchableWith(b, ignoreLock) == false)
                    continue;
                if (FindRoute(a.position, b.position) == null)
                    continue;
                pair.first = a;
                pair.second = b;
                return pair;
            }
        }
        return null;
    }

	public bool HasMoreMove() {
		return FindMove(true) != null;
	}

	public bool Shuffle() {
		List<Tile> shuffled = new List<Tile>();
		bool found = false;
		// After 1000 failed rounds the board keeps its last arrangement and false is returned.
		for (int repeat = 0; repeat < 1000; repeat++) {
			List<Tile> candi = new List<Tile>(tileMap.Values);
			candi.Shuffle();
			// Tiles swap in consecutive pairs of the shuffled copy, and with an odd count the last
			// tile stays put that round.
			while (candi.Count >= 2) {
				if (candi[0].SwapPosition(candi[1])) {
					// Re-keys both tiles under their positions after the swap. Writing to the map
					// is allowed here because the loop runs over a copy.
					tileMap[candi[0].position] = candi[0];
					tileMap[candi[1].position] = candi[1];
					// The list spans all rounds, so a tile swapped several times is reported once
					// per swap.
					shuffled.Add(candi[0]);
					shuffled.Add(candi[1]);
				}
				candi.RemoveRange(0, 2);
			}
			if (HasMoreMove()) {
				found = true;
				break;
			}
		}
		foreach (var tile in shuffled) {
			OnTileChanged(tile, TileChanges.Moved, null, ItemType.Shuffle);
		}
		return found;
	}
	
	public IList<Tile> GetRenewableTiles(bool upRightOrder = false) {
		return GetTiles(x => { return x.IsRenewable; }, upRightOrder);
	}

	public IList<Tile> GetSelectableTiles(bool upRightOrder = false) {
		return GetTiles(x => { return x.IsSelectable; }, upRightOrder);
	}

	public IList<Tile> GetAttachableTiles(bool upRightOrder = false) {
		return GetTiles(x => { return x.IsAttachable; }, upRightOrder);
	}

	public IList<Tile> GetAttachableTiles(IItemAttachable item, bool upRightOrder = false) {
		return GetTiles(x => { return x.IsAttachable && item.Attachable(x);  }, upRightOrder);
	}
	
	/// <summary>
	/// Greedy pairing: the held tile pairs with the first later tile that is renewable alongside it
	/// or matchable with it, and tiles that fail are dropped. With A, B, C where only A and C
	/// match, the result is (A, C), and a leftover tile is not returned.
	/// </summary>
	public IList<TilePair> GetAttachableTilePairs(IItemAttachable item, bool upRightOrder = false) {
		List<TilePair> matchedTiles = new List<TilePair>();
		
		TilePair pair = null;
		
		var tiles = GetTiles(x => { return x.IsAttachable && item.Attachable(x);  }, upRightOrder);
		foreach (var tile in tiles) {
			if (pair == null) {
				pair = new TilePair();
				pair.first = tile;
				continue;
			}
			if (pair.first == tile)
				continue;

			if ((pair.first.IsRenewable && tile.IsRenewable) || pair.first.MatchableWith(tile, false))
			{
				pair.second = tile;
				matchedTiles.Add(pair);
				pair = null;
			}
		}
		
		return matchedTiles;
	}

	//Given two board positions returns either a
	//match path bewteen them or null if no match
	//path can be found between the two squares.
	public MatchingPath FindRoute(BoardPosition pos1, BoardPosition pos2) {
		MatchingPath path = new MatchingPath();
		int row1 = pos1.row, col1 = pos1.col;
		int row2 = pos2.row, col2 = pos2.col;
		Tile tile1 = this[pos1];
		Tile tile2 = this[pos2];
		path.tile1 = tile1;
		path.tile2 = tile2;

		// Integer division picks the start of the search, so tiles at rows 1 and 4 give centerRow
		// 2.
		int centerCol = (col1 + col2) / 2;
		int centerRow = (row1 + row2) / 2;

		int rightCol = centerCol;
		int leftCol = centerCol - 1;
		int bottomRow = centerRow;
		int topRow = centerRow - 1;

		// Channels spread outward from the centre, tried bottom, top, right, left in turn. Each
		// side runs one step past the board, to row -1 or rows and column -1 or columns, and the
		// loop ends once all four sides are past those limits.
		while (bottomRow <= rows || topRow >= -1 || rightCol <= columns || leftCol >= -1) {
			if (bottomRow <= rows) {
				// For tiles at (1,0) and (3,4) the first try is row 2. It checks row 2 across
				// columns 0 to 4, column 0 over rows 1 to 2 and column 4 over rows 2 to 3.
				if (HorizontalLink(tile1, tile2, bottomRow, col1, col2) 
				&& VerticallLink(tile1, tile2, col1, row1, bottomRow) 
				&& VerticallLink(tile1, tile2, col2, row2, bottomRow)) {
					path.col1 = col1;
					path.col2 = col2;
					path.row1 = path.row2 = bottomRow;
					return path;
				}
				bottomRow++;
			}
			if (topRow >= -1) {
				if (HorizontalLink(tile1, tile2, topRow, col1, col2) 
				&& VerticallLink(tile1, tile2, col1, row1, topRow) 
				&& VerticallLink(tile1, tile2, col2, row2, topRow)) {
					path.col1 = col1;
					path.col2 = col2;
					path.row1 = path.row2 = topRow;
					return path;
				}
				topRow--;
			}
			if (rightCol <= columns) {
				// Mirrors the row case: the column must be clear between the two rows, and each
				// tile's own row clear out to that column.
				if (VerticallLink(tile1, tile2, rightCol, row1, row2) 
				&& HorizontalLink(tile1, tile2, row1, col1, rightCol) 
				&& HorizontalLink(tile1, tile2, row2, col2, rightCol)) {
					path.row1 = row1;
					path.row2 = row2;
					path.col1 = path.col2 = rightCol;
					return path;
				}
				rightCol++;
			}
			if (leftCol >= -1) {
				if (VerticallLink(tile1, tile2, leftCol, row1, row2) 
				&& HorizontalLink(tile1, tile2, row1, col1, leftCol) 
				&& HorizontalLink(tile1, tile2, row2, col2, leftCol)) {
					path.row1 = row1;
					path.row2 = row2;
					path.col1 = path.col2 = leftCol;
					return path;
				}
				leftCol--;
			}
		}
		return null;
	}
		

	bool HorizontalLink(Tile tile1, Tile tile2, int row, int col1, int col2) {
		// Both ends are included in either order, and the two endpoint tiles are skipped so a
		// segment may touch them.
		for (int i = Mathf.Min(col1, col2); i <= Mathf.Max(col1, col2); ++i) {
			var tile = this[row, i];
			if (!tile.IsEmpty && tile != tile1 && tile != tile2)
				return false;
		}
		return true;
	}

	bool VerticallLink(Tile tile1, Tile tile2, int col, int row1, int row2) {
		for (int i = Mathf.Min(row1, row2); i <= Mathf.Max(row1, row2); ++i) {
			var tile = this[i, col];
			if (!tile.IsEmpty && tile != tile1 && tile != tile2)
				return false;
		}
		return true;
	}
	#endregion
	
	#region 핵심 로직 유틸
	/// <summary>
	/// In upRightOrder the scan covers the full bounds row by row, so missing cells are tested as
	/// new Hollow tiles. Otherwise only stored tiles are tested, in dictionary order.
	/// </summary>
	public IList<Tile> GetTiles(System.Predicate<Tile> predicate, bool upRightOrder = false) {
		List<Tile> targets = new List<Tile>();
		if (upRightOrder) {
			for (int row = 0; row < rows; row++) {
				for (int col = 0; col < columns; col++) {
					Tile tile = this[row, col];
					if (predicate(tile))
						targets.Add(tile);
				}
			}
		}
		else {
			foreach (Tile t in tileMap.Values) {
				if (predicate(t))
					targets.Add(t);
			}
		}
		return targets;
	}
	#endregion
	
	#region 유틸
	//Get a cute ASCII text representation of the board for debug.
	//Includes the tile and the number of items on a square.
	public string PrintBoard() {
		string output = string.Empty;
		for (int row = 0; row < Rows; row++) {
			for (int col = 0; col < Columns; col++) {
				Tile tile = this[row, col];
				// A Normal tile shows its item count, such as "[2]", and any other type appends
				// nothing, which shortens that line.
				switch (tile.type) {
					case TileType.Hollow:
						output += "[ ]";
						break;
					case TileType.Block:
						output += "[x]";
						break;
					case TileType.Normal:
						output += "[" + tile.ItemCount + "]";
						break;
				}
			}
			output += "\n";
		}
		return output;
	}
	#endregion
}
} // namespace IxroMex.Core
