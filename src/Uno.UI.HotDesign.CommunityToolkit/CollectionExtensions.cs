/*
 * List helpers for view models. UpdateReadOnlyAsync builds the next list and reports added and
 * removed items through callbacks, with a task that is already complete. SynchronizeFromShadowList
 * makes an observable collection hold exactly the visible nodes of a shadow list, in order, using
 * inserts and moves. ToGrouping wraps items under a single key.
 */
using System.Collections;
using System.Collections.ObjectModel;

namespace Uno.UI.HotDesign.CommunityToolkit;

public static class CollectionExtensions
{
	public static Task<IReadOnlyList<T>> UpdateReadOnlyAsync<T>(this IReadOnlyList<T> current, IEnumerable<T> next, Action<T>? onAdded = null, Action<T>? onRemoved = null)
	{
		IReadOnlyList<T> result = [.. next];

		// Except yields distinct items, so an item listed twice gets one callback.
		foreach (var item in result.Except(current))
		{
			onAdded?.Invoke(item);
		}

		foreach (var item in current.Except(result))
		{
			onRemoved?.Invoke(item);
		}

		return Task.FromResult(result);
	}

	public static void SynchronizeFromShadowList(this ObservableCollection<BaseTreeViewNode> collection, IEnumerable<BaseTreeViewNode> shadow)
	{
		var visible = shadow.Where(n => n.IsVisible).ToList();

		for (var i = 0; i < visible.Count; i++)
		{
			var index = collection.IndexOf(visible[i]);
			if (index < 0)
			{
				collection.Insert(i, visible[i]);
			}
			else if (index != i)
			{
				collection.Move(index, i);
			}
		}

		// With collection [B, X] and visible [A, B], A is inserted to give [A, B, X], B is already
		// in place, and X is removed here.
		while (collection.Count > visible.Count)
		{
			collection.RemoveAt(collection.Count - 1);
		}
	}

	public static IGrouping<TKey, T> ToGrouping<TKey, T>(this IEnumerable<T> items, TKey key) => new Grouping<TKey, T>(key, [.. items]);

	private sealed class Grouping<TKey, T>(TKey key, IReadOnlyList<T> items) : IGrouping<TKey, T>
	{
		public TKey Key => key;

		public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
