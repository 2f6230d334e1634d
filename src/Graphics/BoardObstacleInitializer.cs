/*
 * Sizes the NavMeshObstacle on this object so that it covers the whole board once the board is
 * initialized.
 */
using UnityEngine;
using UnityEngine.AI;
using IxroMex.Core;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{
    public class BoardObstacleInitializer : MonoBehaviour, BoardBehaviour.BoardInitializer
    {
        private NavMeshObstacle obstacle;

        void Awake()
        {
            obstacle = GetComponent<NavMeshObstacle>();
        }

        public void OnBoardInit(Board board)
        {
            // Tiles sit at integer coordinates starting at 0, so the midpoint of 8 columns is 8 /
            // 2 - 0.5 = 3.5.
            obstacle.center = new Vector2(board.Columns / 2f - 0.5f, board.Rows / 2f - 0.5f);
            obstacle.size = new Vector3(board.Columns, board.Rows, 0.2f);
        }

    }
}
