/*
 * Editor-capable component that destroys objects carrying strTag under a target Transform, which
 * defaults to its own. Ticking updateNow runs one pass on the next Update and clears the flag; a
 * matching object is destroyed along with its subtree, and the search does not go below it.
 */
using UnityEngine;
using System.Collections.Generic;
using DrareVo.Common;

[ExecuteInEditMode]
public class RemoveRecursive : MonoBehaviour
{	
	public bool updateNow = false;
	public Transform target;

	public string strTag = string.Empty;
	void Start()
	{
		if(target == null)
			target = transform;
	}
	
	void Update()
	{
		if(updateNow)
			UpdateNow();
	}
	
	void UpdateNow()
	{
		updateNow = false;
		
		Run();
	}
	
	public void Run()
	{
		if(target == null)
			target = transform;

        RemoveActiveRecursiveWithTag(target, strTag);
	}
	
    public void RemoveActiveRecursiveWithTag(Transform rootTransform, string value)
	{
		if(rootTransform == null)
			return;
		
	    // An empty tag matches any object, so the root itself is destroyed.
	    if(value.Length == 0 || rootTransform.CompareTag(value))
	    {
			DestroyImmediate(rootTransform.gameObject);
	        return;
	    }
	    
	    // Children are copied first because destroying them shifts childCount and the child
	    // indices.
	    List<Transform> listObjects = new List<Transform>();
	    
	    int i = 0;
	    while( i < rootTransform.childCount )
	    {
	        listObjects.Add(rootTransform.GetChild(i));
	        
	        ++i;
	    }
		
		for(int j = 0 ; j < listObjects.Count; ++j)
	    {
			RemoveActiveRecursiveWithTag(	listObjects[j], value);
	    }
	}
	
}
