/*
 * Builds a random 40 by 40 grid stage and instantiates it under a root transform. Start registers
 * the static instance and calls LoadStage. LoadStage destroys the root's current children, gets a
 * Stage of positions from Load, instantiates each prefab at those positions, passes the player to
 * the door and enemies, and finally moves the player. Load puts walls on the border and floor
 * inside. It draws the player and every object from one shared pool of interior cells, which
 * InitRandomPositions fills and GetRandomPosition drains without replacement, so
 * InitRandomPositions must run before any draw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Bravatix.Scripts.Stage
{
	public class StageLoader : MonoBehaviour
	{
		[SerializeField]GameObject _wallPrefab;
		[SerializeField]GameObject _floorPrefab;
		[SerializeField]GameObject _doorPrefab;
		[SerializeField]GameObject _keyPrefab;
		[SerializeField]GameObject _enemy1Prefab;
		[SerializeField]GameObject _enemy2Prefab;
		[SerializeField]GameObject _fallPrefab;
		[SerializeField]GameObject _recoverItemPrefab;
		[SerializeField]Transform _stageRoot;
		[SerializeField]PlayerControl _player;

		const int StageWidth = 40;
		const int StageHeight = 40;
		const int FallCount = 160;
		const int Enemy1Count = 40;
		const int Enemy2Count = 10;
		const int RecoverItemCount = 10;

	    public static StageLoader Instance{ get; private set; }

	    private void Start()
	    {
	        Instance = this;

	        LoadStage();
	    }

	    public void LoadStage()
		{
			// Destroy is deferred to the end of the frame, so childCount does not shrink inside
			// this loop and every old child is visited.
			for (var i = 0; i < _stageRoot.childCount; ++i)
			{
				var child = _stageRoot.GetChild(i).gameObject;
				Destroy(child);
			}

			var stage = Load();

			foreach (var position in stage.WallPositions)
			{
				CreateObject(_wallPrefab, position);
			}

			foreach (var position in stage.FloorPositions)
			{
				CreateObject(_floorPrefab, position);
			}

			foreach (var position in stage.FallPositions)
			{
			    CreateObject(_fallPrefab, position);
			}

			// The door gets the player reference as soon as it is created.
			var door = CreateObject(_doorPrefab, stage.DoorPosition).GetComponent<Exit>();
			door.PlayerControl = _player;

			var key = CreateObject(_keyPrefab, stage.KeyPosition).GetComponent<Key>();

			foreach (var position in stage.Enemy1Positions)
			{
				var enemy = CreateObject(_enemy1Prefab, position);
				enemy.GetComponent<Enemy1Move>().Player = _player;
			}

			foreach (var position in stage.Enemy2Positions)
			{
				var enemy = CreateObject(_enemy2Prefab, position);
				enemy.GetComponent<Enemy2Move>().Player = _player;
			}

			foreach (var position in stage.RecoverItemPositions)
			{
				CreateObject(_recoverItemPrefab, position);
			}

			// The player is moved last, onto a cell drawn from the same pool, so no spawned object
			// shares its cell.
			_player.transform.position = stage.PlayerPosition;
		}

		global::Stage Load()
		{
			// Both arrays are sized for the whole grid because the split is only known after the
			// loop; they are trimmed with Take at the end, to 156 wall cells and 1444 floor cells.
			var wallPositions = new Vector2[StageWidth * StageHeight];
			var floorPositions = new Vector2[StageWidth * StageHeight];
			var wallCount = 0;
			var floorCount = 0;

			for (var x = 0; x < StageWidth; x++)
			{
				for (var y = 0; y < StageHeight; y++)
				{
					var position = new Vector2(x, y);
					if (x == 0 || x == StageWidth - 1 || y == 0 || y == StageHeight - 1)
					{
						wallPositions[wallCount++] = position;
					}
					else
					{
						floorPositions[floorCount++] = position;
					}
				}
			}

			// The pool holds the 38 by 38 interior cells, 1444 in all. Each draw below removes one
			// cell, taking 223 to 383 cells in total, so the pool never runs dry.
			InitRandomPositions();
			var playerPosition = GetRandomPosition();
			var doorPosition = GetRandomPosition();
			var keyPosition = GetRandomPosition();
			var enemy1Positions = new Vector2[Enemy1Count];
			for (var i = 0; i < Enemy1Count; i++)
			{
				enemy1Positions[i] = GetRandomPosition();
			}

			var enemy2Positions = new Vector2[Enemy2Count];
			for (var i = 0; i < Enemy2Count; i++)
			{
				enemy2Positions[i] = GetRandomPosition();
			}
			var fallPositions = new Vector2[FallCount];
			for (var i = 0; i < FallCount; i++)
			{
			    fallPositions[i] = GetRandomPosition();
			    // Cells within 1.5 units are the player's eight neighbours (a diagonal is about
			    // 1.41 away). Such a pit is redrawn once, and the replacement is used without a
			    // second check.
			    if ((fallPositions[i] - playerPosition).magnitude < 1.5f)
			    {
			        fallPositions[i] = GetRandomPosition();
			    }
			}
			var recoverItemPositions = new Vector2[RecoverItemCount];
			for (var i = 0; i < RecoverItemCount; i++)
			{
				recoverItemPositions[i] = GetRandomPosition();
			}

			return new global::Stage(wallPositions.Take(wallCount).ToArray(),
				floorPositions.Take(floorCount).ToArray(),
				fallPositions,
				doorPosition,
				keyPosition,
				enemy1Positions,
				enemy2Positions,
				recoverItemPositions,
				playerPosition);
		}

		GameObject CreateObject(GameObject prefab, Vector2 position)
		{
			var instance = Instantiate(prefab);
			instance.transform.position = position;
			// Assigning the parent keeps the world position set on the line above.
			instance.transform.parent = _stageRoot;

			return instance;
		}

		List<Vector2> randomPositions;

		void InitRandomPositions()
		{
			randomPositions = new List<Vector2>();

			for (var x = 1; x < StageWidth - 1; x++)
			{
				for (var y = 1; y < StageHeight - 1; y++)
				{
					var p = new Vector2(x, y);
					randomPositions.Add(p);
				}
			}
		}

		/// <summary>
		/// Removing the chosen cell keeps any two draws from returning the same cell. If the pool
		/// is empty or not yet built, Vector2.zero is returned, which is a corner wall cell.
		/// </summary>
		Vector2 GetRandomPosition()
		{
			if (randomPositions == null || !randomPositions.Any())
			{
				return Vector2.zero;
			}

			// The integer overload of Random.Range excludes its upper bound, so the index is
			// always valid.
			var index = Random.Range(0, randomPositions.Count);
			var position = randomPositions[index];
			randomPositions.RemoveAt(index);
			return position;
		}
	}
}
