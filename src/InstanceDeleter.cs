/*
 * Finishes layout objects and clears the caller's reference to them in one call. Every overload
 * takes its argument by ref, calls SetFinish on the object or on each non-null array element, and
 * then sets the caller's variable to null, so a second call on the same variable does nothing. A
 * null argument is allowed and only leaves the variable null. The typed overloads repeat one
 * single-object pattern and one array pattern for each layout type. The generic overload covers
 * any other reference type that implements ILayoutItem.
 */
using UnityEngine;

/// <summary>
/// Instance deleter.
/// </summary>
public class InstanceDeleter
{
	/// <summary>
	/// The argument is ref, so only an assignable variable such as a field or a local can be
	/// passed. The reference is cleared only after SetFinish returns, so if SetFinish throws, the
	/// variable keeps its value.
	/// </summary>
	public static void SetFinish(ref LayoutScreen a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		// The variable is cleared even when it was already null, so the result is the same whether
		// or not there was anything to finish.
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutScreen[] a_instance)
	{
		if (a_instance != null)
		{
			// Elements are finished in index order and null slots are skipped. For example, a
			// length-3 array holding an object only at index 1 finishes just that one object.
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		// Only the array reference is cleared; elements stay in the array and other references to
		// it still see them.
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutScrollView a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	/// <summary>
	/// If one element's SetFinish throws, the loop stops there. The later elements stay unfinished
	/// and the caller's array reference is not cleared.
	/// </summary>
	public static void SetFinish(ref LayoutScrollView[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutImageNumber a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutImageNumber[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutAbsolute a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutAbsolute[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutImageView a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutImageView[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutImageButton a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutImageButton[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutEditTextView a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutEditTextView[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutTextView a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutTextView[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutSwfView a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutSwfView[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutRawTextureData a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutRawTextureData[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutUvTextureData a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutUvTextureData[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutItemCollector a_instance)
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		a_instance = null;
	}
	
	public static void SetFinish(ref LayoutItemCollector[] a_instance)
	{
		if (a_instance != null)
		{
			for (int i = 0; i < a_instance.Length; i++)
			{
				if (a_instance[i] != null)
				{
					a_instance[i].SetFinish();
				}
			}
		}
		a_instance = null;
	}
	
	/// <summary>
	/// When the argument's declared type matches one of the typed overloads above, overload
	/// resolution picks that non-generic version over this one. This version serves the other
	/// ILayoutItem classes.
	/// </summary>
	public static void SetFinish<T>(ref T a_instance) where T : class, ILayoutItem
	{
		if (a_instance != null)
		{
			a_instance.SetFinish();
		}
		// Assigning null here is why T needs the class constraint; ILayoutItem alone would also
		// admit value types.
		a_instance = null;
	}
}
