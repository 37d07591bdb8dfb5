using System;
using System.Collections.Generic;

/// <summary>
/// An amount of one kind of city resource. The amount may be negative when it stands for a cost
/// or a difference.
/// </summary>
[Serializable]
public class Resource
{
	/// <summary>
	/// Each type's int value is its index in GetAllTypes.
	/// </summary>
	public enum Type
	{
		Common,
		Rare,
		Epic
	}

	public Type type;
	public int amount;

	public Resource()
	{
	}

	/// <summary>
	/// A bare type counts as one of it, so lists that hide non-positive amounts still show it.
	/// </summary>
	public Resource(Type type) : this(type, 1)
	{
	}

	public Resource(Type type, int amount)
	{
		this.type = type;
		this.amount = amount;
	}

	public static List<Type> GetAllTypes()
	{
		return new List<Type>((Type[])Enum.GetValues(typeof(Type)));
	}

	public override string ToString()
	{
		return type + ": " + amount;
	}
}
