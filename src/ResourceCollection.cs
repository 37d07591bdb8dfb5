using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Amounts of resources, at most one entry per type. An entry may fall to zero or below; the
/// listing views (GetResources, Count, enumeration) leave out the entries at zero.
/// </summary>
[Serializable]
public class ResourceCollection : IEnumerable<Resource>
{
	public List<Resource> resources = new List<Resource>();

	public ResourceCollection()
	{
	}

	public ResourceCollection(ResourceCollection other)
	{
		AddResourceCollection(other);
	}

	public ResourceCollection(List<Resource> resources)
	{
		foreach (Resource resource in resources)
		{
			AddResource(resource);
		}
	}

	public int Count
	{
		get { return GetResources().Count; }
	}

	/// <summary>
	/// Copies of the entries whose amount is not zero, in the order their types were first added.
	/// </summary>
	public List<Resource> GetResources()
	{
		List<Resource> result = new List<Resource>();
		foreach (Resource resource in resources)
		{
			if (resource.amount != 0)
			{
				result.Add(new Resource(resource.type, resource.amount));
			}
		}
		return result;
	}

	public void AddResource(Resource resource)
	{
		Resource entry = resources.Find(r => r.type == resource.type);
		if (entry == null)
		{
			resources.Add(new Resource(resource.type, resource.amount));
		}
		else
		{
			entry.amount += resource.amount;
		}
	}

	public void AddResourceCollection(ResourceCollection other)
	{
		foreach (Resource resource in other.resources)
		{
			AddResource(resource);
		}
	}

	/// <summary>
	/// Amounts may go negative.
	/// </summary>
	public void SubtractCollection(ResourceCollection other)
	{
		foreach (Resource resource in other.resources)
		{
			AddResource(new Resource(resource.type, -resource.amount));
		}
	}

	public int GetAmountOfType(Resource.Type type)
	{
		Resource entry = resources.Find(r => r.type == type);
		return entry == null ? 0 : entry.amount;
	}

	/// <summary>
	/// True when the collection holds an entry of the type, whatever its amount.
	/// </summary>
	public bool HasResourceOfType(Resource.Type type)
	{
		return resources.Exists(r => r.type == type);
	}

	/// <summary>
	/// True when this collection has at least the amount of every type in other.
	/// </summary>
	public bool ContainsResourceCollection(ResourceCollection other)
	{
		return other.resources.TrueForAll(r => GetAmountOfType(r.type) >= r.amount);
	}

	/// <summary>
	/// What is lacking to pay price: for each type short, the difference.
	/// </summary>
	public ResourceCollection GetMissingResources(ResourceCollection price)
	{
		ResourceCollection missing = new ResourceCollection();
		foreach (Resource resource in price.resources)
		{
			int lacking = resource.amount - GetAmountOfType(resource.type);
			if (lacking > 0)
			{
				missing.AddResource(new Resource(resource.type, lacking));
			}
		}
		return missing;
	}

	public bool IsEmpty()
	{
		return Count == 0;
	}

	/// <summary>
	/// The larger amount of each type held by either collection.
	/// </summary>
	public static ResourceCollection MergeWithMaximum(ResourceCollection a, ResourceCollection b)
	{
		ResourceCollection result = new ResourceCollection();
		foreach (Resource resource in a.resources)
		{
			result.AddResource(new Resource(resource.type, Math.Max(resource.amount, b.GetAmountOfType(resource.type))));
		}
		foreach (Resource resource in b.resources)
		{
			if (!result.HasResourceOfType(resource.type))
			{
				result.AddResource(new Resource(resource.type, Math.Max(resource.amount, 0)));
			}
		}
		return result;
	}

	public IEnumerator<Resource> GetEnumerator()
	{
		return GetResources().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public override string ToString()
	{
		return string.Join(", ", GetResources());
	}
}
