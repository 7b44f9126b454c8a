/*
 * A track: a road that winds from side to side, and a pool of roadside signs that face the
 * camera and are moved on ahead of the car as it passes them. The tutorial track is fixed and
 * winds gently.
 */
using System.Collections.Generic;
using UnityEngine;

public class GE_Level : MGBaseObject
{
	public const float roadHalfWidth = 120f;
	const float pieceSpacing = 1000f;
	
	public bool fixedTrack;
	public List<Transform> _piecePool = new List<Transform>();
	
	float _amplitude = 200f;
	float _wavelength = 3000f;
	
	public void build(bool inTutorial)
	{
		fixedTrack = inTutorial;
		
		if (inTutorial)
		{
			_amplitude = 60f;
		}
		
		for (int i = 0; i < 5; i++)
		{
			GameObject sign = new GameObject("roadSign");
			sign.transform.SetParent(transform, false);
			sign.AddComponent<GE_Billboard>();
			placePiece(sign.transform, (i + 1) * pieceSpacing);
			
			_piecePool.Add(sign.transform);
		}
	}
	
	/// <summary>
	/// The road's centre across the track at a distance along it.
	/// </summary>
	public float roadCenter(float inDistance)
	{
		return _amplitude * Mathf.Sin(inDistance / _wavelength);
	}
	
	public void updatePieces(float inDistance)
	{
		foreach (Transform piece in _piecePool)
		{
			if (piece.localPosition.z < inDistance - pieceSpacing)
			{
				placePiece(piece, piece.localPosition.z + pieceSpacing * _piecePool.Count);
			}
		}
	}
	
	/// <summary>
	/// Stands a sign beside the road at a distance along it.
	/// </summary>
	void placePiece(Transform inPiece, float inDistance)
	{
		inPiece.localPosition = new Vector3(roadCenter(inDistance) + roadHalfWidth + 50, 0, inDistance);
	}
}
