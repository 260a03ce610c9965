using UnityEngine;

/// <summary>
/// ステージ情報
/// コンストラクタで初期値を決めてしまう
/// </summary>
public class Stage
{
    /// <summary>
    /// 壁位置
    /// </summary>
    public Vector2[] WallPositions
    {
        // Positions are stored as the arrays passed in, not copies, so later changes by the caller
        // show through.
        get;
        private set;
    }

    /// <summary>
    /// 床位置
    /// </summary>
    public Vector2[] FloorPositions
    {
        get;
        private set;
    }

    /// <summary>
    /// 落下位置
    /// </summary>
    public Vector2[] FallPositions
    {
        get;
        private set;
    }

    /// <summary>
    /// ドア位置
    /// </summary>
    public Vector2 DoorPosition
    {
        get;
        private set;
    }

    /// <summary>
    /// 鍵位置
    /// </summary>
    public Vector2 KeyPosition{
        get;
        private set;}

    /// <summary>
    /// 敵1の位置
    /// </summary>
    public Vector2[] Enemy1Positions
    {
        get;
        private set;
    }

    /// <summary>
    /// 敵2の位置
    /// </summary>
    public Vector2[] Enemy2Positions
    {
        get;
        private set;
    }

    /// <summary>
    /// 回復アイテムの位置
    /// </summary>
    public Vector2[] RecoverItemPositions
    {
        get;
        private set;
    }

    /// <summary>
    /// プレイヤーの初期位置
    /// </summary>
    public Vector2 PlayerPosition
    {
        // The only position that can be changed after construction.
        get;
        set;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="wallPositions">wall positions.</param>
    /// <param name="floorPositions">floor positions.</param>
    /// <param name="fallPositions">fall positions.</param>
    /// <param name="doorPosition">door position.</param>
    /// <param name="keyPosition">key position.</param>
    /// <param name="enemy1Positions">enemy1 positions.</param>
    /// <param name="enemy2Positions">enemy2 positions.</param>
    /// <param name="recoverItemPositions">recover item positions.</param>
    /// <param name="playerPosition">player position</param>
    public Stage(
        Vector2[] wallPositions,
        Vector2[] floorPositions,
        Vector2[] fallPositions,
        Vector2 doorPosition,
        Vector2 keyPosition,
        Vector2[] enemy1Positions,
        Vector2[] enemy2Positions,
        Vector2[] recoverItemPositions,
        Vector2 playerPosition)
    {
        //ステージ情報の初期位置を設定
        WallPositions = wallPositions;
        // Arrays are assigned by reference here.
        FloorPositions = floorPositions;
        FallPositions = fallPositions;
        DoorPosition = doorPosition;
        KeyPosition = keyPosition;
        Enemy1Positions = enemy1Positions;
        Enemy2Positions = enemy2Positions;
        RecoverItemPositions = recoverItemPositions;
        PlayerPosition = playerPosition;
    }
}
