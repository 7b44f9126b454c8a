/*
 * A system that owns subsystems: each is made from a prefab (or an empty object), parented to
 * this one and initialised; removing one destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGCoreSystem : MGBaseObject
{
	protected List<MGCoreSystem> _subSystems = new List<MGCoreSystem>();
	
	public T addSubSystemFromPrefab<T>(Transform prefab) where T : MGCoreSystem
	{
		GameObject go = prefab != null ? Instantiate(prefab).gameObject : new GameObject(typeof(T).Name);
		go.SetActive(true);
		go.transform.SetParent(transform, false);
		
		T system = go.AddComponent<T>();
		_subSystems.Add(system);
		system.init();
		
		return system;
	}
	
	public void removeSubSystem(MGCoreSystem inSystem)
	{
		_subSystems.Remove(inSystem);
		inSystem.destruct();
	}
}
