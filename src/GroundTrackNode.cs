using UnityEngine;

/// <summary>
/// 一条轨道的全部节点
/// </summary>
public class GroundTrackNode
{
    public Transform[] nodes;
}
