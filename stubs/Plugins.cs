// Stand-ins for the UI plug-ins (AdvancedInspector, the native dialog, InfiniteScroll) and for the
// libraries that are only imported (NCMB, BestHTTP, RadishLib.DataSheet).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdvancedInspector
{
	/// <summary>A dictionary the inspector can edit.</summary>
	public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }
}

namespace NCMB { }

namespace BestHTTP { }

namespace BestHTTP.JSON { }

namespace RadishLib.DataSheet { }

/// <summary>
/// The native dialog: prints it and reads the player's answer line from standard input; the decide label means yes.
/// </summary>
public class DialogManager
{
	string decide = "OK", cancel = "Cancel";

	public static DialogManager Instance { get; } = new DialogManager();

	public void SetLabel(string decide, string cancel, string close)
	{
		this.decide = decide;
		this.cancel = cancel;
	}

	public void ShowSelectDialog(string title, string message, Action<bool> callback)
	{
		Console.WriteLine($"[Dialog] {title}: {message} ({decide} / {cancel})");
		callback(Console.In.ReadLine()?.Trim() == decide);
	}
}

/// <summary>
/// A horizontal list: on Start, one copy of the item prototype per item under this transform, named by
/// the prototype and its number from 1, laid out along x and sent UpdateItem(index).
/// </summary>
public class InfiniteScroll : MonoBehaviour
{
	public GameObject itemPrototype;
	public int itemCount;
	public float itemWidth = 150f;
	readonly List<GameObject> items = new List<GameObject>();

	void Start()
	{
		for (int i = 0; i < itemCount; i++)
		{
			var item = Instantiate(itemPrototype);
			item.name = itemPrototype.name + (i + 1);
			item.transform.SetParent(transform, false);
			item.transform.localPosition = new Vector3(i * itemWidth, 0f);
			items.Add(item);
			item.SetActive(true);
			item.SendMessage("UpdateItem", i);
		}
	}

	public GameObject GetItem(int index) => index >= 0 && index < items.Count ? items[index] : null;
}
