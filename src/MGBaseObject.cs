/*
 * The base of every game object: shorthand for its position, scale and rotation, its size from
 * its sprite, visibility, colour, frames, and creation of child sprites.
 */
using UnityEngine;

public class MGBaseObject : MonoBehaviour
{
	public MGSpriteData spriteData;
	
	/// <summary>
	/// The screen this object was created on, if any.
	/// </summary>
	public MGUIScreenBase _uiScreen;
	
	public string soundUp = string.Empty;
	public string soundDown = string.Empty;
	
	public int currentFrame;
	public float framerate;
	public bool loopAnimation;
	
	public virtual void init()
	{
	}
	
	public virtual void Update()
	{
	}
	
	// world position
	public float x { get { return transform.position.x; } set { Vector3 p = transform.position; p.x = value; transform.position = p; } }
	public float y { get { return transform.position.y; } set { Vector3 p = transform.position; p.y = value; transform.position = p; } }
	public float z { get { return transform.position.z; } set { Vector3 p = transform.position; p.z = value; transform.position = p; } }
	
	// local position
	public float lx { get { return transform.localPosition.x; } set { transform.localPosition = new Vector3(value, ly, lz); } }
	public float ly { get { return transform.localPosition.y; } set { transform.localPosition = new Vector3(lx, value, lz); } }
	public float lz { get { return transform.localPosition.z; } set { transform.localPosition = new Vector3(lx, ly, value); } }
	
	// scale
	public float sx { get { return transform.localScale.x; } set { transform.localScale = new Vector3(value, sy, transform.localScale.z); } }
	public float sy { get { return transform.localScale.y; } set { transform.localScale = new Vector3(sx, value, transform.localScale.z); } }
	public float s { get { return sx; } set { transform.localScale = new Vector3(value, value, value); } }
	
	/// <summary>
	/// World rotation about z, in radians.
	/// </summary>
	public float rz
	{
		get { return transform.eulerAngles.z * Mathf.Deg2Rad; }
		set { Vector3 e = transform.eulerAngles; e.z = value * Mathf.Rad2Deg; transform.eulerAngles = e; }
	}
	
	/// <summary>
	/// Local rotation about y, in radians.
	/// </summary>
	public float lry
	{
		get { return transform.localEulerAngles.y * Mathf.Deg2Rad; }
		set { Vector3 e = transform.localEulerAngles; e.y = value * Mathf.Rad2Deg; transform.localEulerAngles = e; }
	}
	
	// size on screen, scale included
	public virtual float w { get { return spriteData == null ? 0 : spriteData.width * Mathf.Abs(transform.lossyScale.x); } }
	public virtual float h { get { return spriteData == null ? 0 : spriteData.height * Mathf.Abs(transform.lossyScale.y); } }
	public float w2 { get { return w / 2f; } }
	public float h2 { get { return h / 2f; } }
	
	public virtual bool visible
	{
		get { Renderer r = GetComponent<Renderer>(); return r == null || r.enabled; }
		set { Renderer r = GetComponent<Renderer>(); if (r != null) { r.enabled = value; } }
	}
	
	/// <summary>
	/// Local position zero.
	/// </summary>
	public void LPZ()
	{
		transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Local rotation identity.
	/// </summary>
	public void LRI()
	{
		transform.localRotation = Quaternion.identity;
	}
	
	public void destruct()
	{
		Destroy(gameObject);
	}
	
	public virtual void setMeshColor(Color inColor)
	{
		MGMeshUtil.setMeshColor(this, inColor);
	}
	
	public void setCurrentFrame(int inFrame)
	{
		currentFrame = inFrame;
	}
	
	public void swapSpriteDataByName(string inName)
	{
		spriteData = new MGSpriteData(inName);
		GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", spriteData.texture);
		currentFrame = 0;
	}
	
	public MGBaseObject createSprite(string inName, Color? inColor = null)
	{
		MGBaseObject obj = createSprite<MGBaseObject>(inName);
		
		if (inColor != null)
		{
			obj.setMeshColor(inColor.Value);
		}
		
		return obj;
	}
	
	/// <summary>
	/// A child object of type T showing the named sprite, on the same screen as this object.
	/// </summary>
	public T createSprite<T>(string inName) where T : MGBaseObject
	{
		GameObject go = new GameObject(inName);
		go.transform.SetParent(transform, false);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		
		T obj = go.AddComponent<T>();
		obj._uiScreen = _uiScreen;
		obj.swapSpriteDataByName(inName);
		obj.init();
		
		return obj;
	}
}
