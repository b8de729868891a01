/*
 * Keeps ID-keyed links between two kinds of objects. OneToManyMap links one left to many rights,
 * and each right back to a single left. BiMap keeps a one-to-one pair of int dictionaries, and the
 * generic BiMap wraps it with lookups from ID to object. Every lookup goes through IDs, so objects
 * with equal IDs stand in for each other.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Extensions;
using NorleRo.Interfaces;

namespace NorleRo.Classes;

public class OneToManyMap<TLeft, TRight>
    where TLeft : IHasID where TRight : IHasID

{
    /// <summary>
    /// Stores each right object with the ID of its left, which is what makes the reverse lookup
    /// possible.
    /// </summary>
    private record Right(TRight right, int left);
    private Dictionary<int, Right> rightLookup = new();    
    private Dictionary<int, TLeft> leftLookup = new();    
    private Dictionary<int, Selection> manyMap = new();

    public bool TryGetMapping(TLeft left, out IEnumerable<TRight> right)
    {
        right = default!;
        if (manyMap.TryGetValue(left.ID, out var selection) == true)
        {
            right = rightLookup.ApplySelection(selection).Select(v => v.Value.right);
            return true;
        }

        return false;
    }

    public bool TryGetSource(TRight right, out TLeft left)
    {
        if (rightLookup.TryGetValue(right.ID, out var value) == true &&
            leftLookup.TryGetValue(value.left, out left!) == true)
        {
            return true;
        }

        left = default!;
        return false;
    }    

    public void Add(TLeft left, TRight right)
    {
        // Creates the left's Selection on first use, then adds the right to it.
        manyMap.ReturnOrSet(left.ID, () => new Selection()).Add(right);

        // The first left object stored for an ID is kept; later objects with the same ID do not
        // replace it.
        if (leftLookup.ContainsKey(left.ID) == false)
        {
            leftLookup.AddOrUpdate(left.ID, left);
        }

        // Adding a right under a second left repoints its source, but the first left's Selection
        // is not changed here.
        rightLookup.AddOrUpdate(right.ID, new Right(right, left.ID));
    }
}

/// <summary>
/// Represents a bidirectional mapping between left and right identifiers.
/// Both directions are stored and can be accessed.
/// </summary>
public class BiMap<TLeft, TRight> where TLeft : IHasID where TRight : IHasID
{    
    private BiMap map = new BiMap();
    private Dictionary<int, TLeft> leftLookup = new();    
    private Dictionary<int, TRight> rightLookup = new();

    public virtual void Add(TLeft left, TRight right)
    {
        map.Add(left.ID, right.ID);
        leftLookup.AddOrUpdate(left.ID, left);
        rightLookup.AddOrUpdate(right.ID, right);
    }

    /// <summary>
    /// Takes a left and returns its paired right; both steps must succeed, otherwise right is left
    /// as default.
    /// </summary>
    public bool TryGetLeft(TLeft left, out TRight right)
    {
        right = default!;
        if (map.TryGetLeft(left.ID, out var value) == true &&
            rightLookup.TryGetValue(value, out var rightValue) == true)
        {
            right = rightValue;
            return true;
        }

        return false;
    }

    public bool TryGetRight(TRight right, out TLeft left)
    {
        left = default!;

        if (map.TryGetRight(right.ID, out var value) == true &&
            leftLookup.TryGetValue(value, out var leftValue) == true)
        {
            left = leftValue;
            return true;
        }

        return false;
    }
}

public class BiMap
{
    private Dictionary<int, int> Left = new();
    private Dictionary<int, int> Right = new();

    public virtual bool TryGetLeft(int left, out int right)
    {
        return Left.TryGetValue(left, out right);        
    }

    public virtual bool TryGetRight(int right, out int left)
    {
        return Right.TryGetValue(right, out left);
    }

    /// <summary>
    /// Overwrites both directions but keeps older reverse entries: after Add(1,2) and then
    /// Add(1,3), Left[1] is 3, yet TryGetRight(2) still returns 1.
    /// </summary>
    public virtual void Add(int left, int right)
    {
        Left.AddOrUpdate(left, right);
        Right.AddOrUpdate(right, left);
    }
}
