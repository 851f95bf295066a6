using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Teldatia interpolation.
/// </summary>
public class TeldatiaInterpolation
{
	/// <summary>
	/// The m_ nodes.
	/// </summary>
	private List<Vector3> m_Nodes;
	
	/// <summary>
	/// The m_ distance.
	/// </summary>
	private float m_Distance;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="TeldatiaInterpolation"/> class.
	/// </summary>
	public TeldatiaInterpolation ()
	{
		m_Nodes = new List<Vector3> ();	
	}		

	/// <summary>
	/// Adds the node.
	/// </summary>
	/// <param name='iNode'>
	/// The node to add.
	/// </param>		
	public void AddNode(Vector3 iNode)
	{
		// m_Distance keeps the total polyline length; each new node adds the length of its segment
		// from the previous node.
		if(m_Nodes.Count > 0) m_Distance += Vector3.Distance(m_Nodes[m_Nodes.Count-1],iNode);
		m_Nodes.Add(iNode);
	}
	
	/// <summary>
	/// Removes the node.
	/// </summary>
	/// <returns>
	/// Whether the node was removed.
	/// </returns>
	/// <param name='iNode'>
	/// The node to remove.
	/// </param>	
	public bool RemoveNode(Vector3 iNode)
	{
		// With one or no nodes the length is left unchanged, but Remove still runs.
		if(m_Nodes.Count > 1)
		for(int i = 0;i < m_Nodes.Count;i ++)
		{
			if(m_Nodes[i] == iNode)
			{
				if(i == 0)
				{
					m_Distance -= Vector3.Distance(m_Nodes[1],iNode);
				}
				else if(i == m_Nodes.Count - 1)
				{
					m_Distance -= Vector3.Distance(m_Nodes[m_Nodes.Count-2],iNode);
				}
				else
				{
					// Removing an interior node replaces its two segments with one direct segment.
					// Example: nodes at 0, 3, 5 on a line: 5 - 3 - 2 + 5 = 5.
					m_Distance -= Vector3.Distance(m_Nodes[i-1],iNode);
					m_Distance -= Vector3.Distance(m_Nodes[i+1],iNode);			
					m_Distance += Vector3.Distance(m_Nodes[i+1],m_Nodes[i-1]);
				}
				break;
			}
		}	
		// Remove drops only the first equal node, and the loop above adjusts the length for
		// that first match only.
		return m_Nodes.Remove(iNode);
	}
	
	/// <summary>
	/// Clears the indexnodes.
	/// </summary>
	public void ClearNodes()
	{
		m_Nodes.Clear();
		m_Distance = 0;
	}

	/// <summary>
	/// Gets the node.
	/// </summary>
	/// <returns>
	/// The node.
	/// </returns>
	/// <param name='iIndex'>
	/// The node index.
	/// </param>
	public Vector3 GetNode(int iIndex)
	{
		return m_Nodes[iIndex];
	}
			
	/// <summary>
	/// Lerp the specified iTime.
	/// </summary>
	/// <returns>
	/// The lerp.
	/// </returns>
	/// <param name='iTime'>
	/// The time, clamped between 0 and 1.
	/// </param>
	public Vector3 Lerp(float iTime)
	{
		iTime = Mathf.Clamp(iTime,0,1);		
		// Maps the clamped time to a distance along the path. Example: total length 10 and iTime
		// 0.3 give 3 units from the first node.
		float tDistance = m_Distance * iTime;
		float tPerviouDistance = 0;
		
		for(int i = 1 ;i < m_Nodes.Count; i ++)
		{	
			float tFrontDistance = Vector3.Distance(m_Nodes[i-1],m_Nodes[i]);;
			tPerviouDistance += tFrontDistance;			
			if(tPerviouDistance >= tDistance)
			{
				// Turns the distance into an offset within the current segment, so s runs from 0
				// to 1 across it.
				tDistance -= (tPerviouDistance - tFrontDistance);
				float s = tDistance / tFrontDistance;
				return  Vector3.Lerp(m_Nodes[i-1],m_Nodes[i],s);
			}
		}
		// Reached when fewer than two nodes exist, since the loop never runs.
		throw new Exception("TeldatiaInterpolationException :  Node Not Found");			
	}
}
