using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The bubble grid's cells: rows of cellSize wide cells, sqrt(3)/2 cellSize apart, each odd
	/// row shifted right by half a cell. Cell (0, 0) sits at this transform's position; x counts
	/// to the right and y upwards. Even rows hold columns cells, odd rows one fewer.
	/// </summary>
	public class HexGrid : MonoBehaviour
	{
		private static readonly float ROW_HEIGHT_FACTOR = Mathf.Sqrt(3f) / 2f;

		public float cellSize = 1f;
		public int columns = 10;

		public float RowHeight
		{
			get { return cellSize * ROW_HEIGHT_FACTOR; }
		}

		public Vector3 ToWorldPosition(IntVector2 gridPosition)
		{
			float x = (gridPosition.x + (IsOddRow(gridPosition.y) ? 0.5f : 0f)) * cellSize;
			return transform.position + new Vector3(x, gridPosition.y * RowHeight, 0f);
		}

		/// <summary>
		/// The cell whose centre is nearest to the position.
		/// </summary>
		public IntVector2 ToGridPosition(Vector2 worldPosition)
		{
			Vector2 local = worldPosition - (Vector2)transform.position;
			int row = Mathf.RoundToInt(local.y / RowHeight);
			IntVector2 best = new IntVector2(0, row);
			float bestDistance = float.MaxValue;
			// The nearest centre lies in the row of nearest height or in one of its two neighbours.
			for (int y = row - 1; y <= row + 1; y++)
			{
				int x = Mathf.RoundToInt(local.x / cellSize - (IsOddRow(y) ? 0.5f : 0f));
				var cell = new IntVector2(x, y);
				float distance = ((Vector2)ToWorldPosition(cell) - worldPosition).sqrMagnitude;
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = cell;
				}
			}
			return best;
		}

		/// <summary>
		/// Whether the cell lies inside the grid's width; rows go on up and down without end.
		/// </summary>
		public bool IsInside(IntVector2 gridPosition)
		{
			return gridPosition.x >= 0 && gridPosition.x < columns - (IsOddRow(gridPosition.y) ? 1 : 0);
		}

		/// <summary>
		/// The six cells around the cell, whether inside the grid or not.
		/// </summary>
		public IntVector2[] GetNeighbours(IntVector2 gridPosition)
		{
			int x = gridPosition.x;
			int y = gridPosition.y;
			// An odd row is shifted right, so its diagonal neighbours are at x and x + 1; an even
			// row's at x - 1 and x.
			int left = IsOddRow(y) ? x : x - 1;
			return new[]
			{
				new IntVector2(x - 1, y), new IntVector2(x + 1, y),
				new IntVector2(left, y + 1), new IntVector2(left + 1, y + 1),
				new IntVector2(left, y - 1), new IntVector2(left + 1, y - 1)
			};
		}

		private static bool IsOddRow(int y)
		{
			return (y & 1) == 1;
		}
	}
}
