/*
 * Base component for geometry modifiers attached to a UIWidget on the same object. It finds the
 * widget in Awake, registers with it in OnEnable and unregisters in OnDisable, and asks the widget
 * to re-sort when SortPriority changes. Subclasses override Modify to rewrite the widget's
 * geometry.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIMeshModifier : MonoBehaviour
{
    protected UIWidget widget = null;

    [SerializeField, HideInInspector]
    protected int sortPriority = 1;

    public bool enable = true;

    public UIWidget Widget
    {
        get
        {
            return widget;
        }
    }

    public int SortPriority
    {
        get
        {
            return sortPriority;
        }
        set
        {
            if (sortPriority != value)
            {
                sortPriority = value;
                if (widget != null)
                {
                    widget.SortMeshModifier();
                }
            }
        }
    }
 
    public virtual void Awake()
    {
        widget = gameObject.GetComponent<UIWidget>();
    }
    
    public virtual void MarkAsChanged()
    {
        if (widget != null)
        {
            widget.MarkAsChanged();
        }
    }

    /// <summary>
    /// Orders modifiers by ascending sortPriority, returning 1, -1 or 0.
    /// </summary>
    public int Compare(UIMeshModifier other)
    {
        if (sortPriority > other.SortPriority)
        {
            return 1;
        }
        else if (sortPriority < other.SortPriority)
        {
            return -1;
        }
        return 0;
    }

    public virtual void Modify(UIGeometry geometry)
    {
    }

    public virtual void Modify(UIGeometry geometry, ref Rect outerUV)
    {
    }

	/// <summary>
	/// Unity runs Awake before the first OnEnable, so the widget is already looked up when
	/// registering; without a widget, nothing is registered.
	/// </summary>
	void OnEnable()
	{
        if (widget != null)
        {
            widget.AddMeshModifier(this);
        }
	}

	void OnDisable()
	{
        if (widget != null)
        {
            widget.RemoveMeshModifier(this);
        }
	}
}
