/*
 * Collects database mapping rules from lambda selectors over int properties: primary keys, foreign
 * keys between two entity types, and int columns that stand for an enum. Each rule resolves its
 * selector to the entity type and a public property, and Compile returns the collected rules as an
 * array. A selector that doesn't resolve adds nothing and reports nothing.
 */
using NorleRo.Interfaces;
using System.Linq.Expressions;
using System.Reflection;
using NorleRo.Reflexion;
using System.Collections.Generic;

public class DatabasePropertyAttribute : Attribute { }

public class JsonPropertyAttribute : DatabasePropertyAttribute { }

public sealed class DBRelationMapper
{
    private List<Mapping> mappings = new();

    /// <summary>
    /// Compile mappings to an array for consumption.
    /// </summary>
    /// <returns>all the mappings written</returns>
    public Mapping[] Compile() => mappings.ToArray();

    #region Foreign Keys
    public void SetForeignKey<TEntity, TEntity2>(Expression<Func<TEntity, int>> foreignKey, Expression<Func<TEntity2, int>> referenceKey)
    {
        // Both selectors must resolve, or neither side is recorded.
        if (tryGetMemberMap(foreignKey, out var entityMap) && tryGetMemberMap(referenceKey, out var refMap))
        {
            mappings.Add(new Mapping.ForeignKey()
            {
                Entity = entityMap,
                Reference = refMap
            });
        }
    }
    #endregion

    public void EnumRepresentation<TEntity, TEnum>(Expression<Func<TEntity, int>> valueFetch) where TEnum : Enum
    {
        if (tryGetMemberMap(valueFetch, out var entityMap))
        {
            mappings.Add(new Mapping.Enum
            {
                Entity = entityMap,
                EnumType = typeof(TEnum)
            });
        }
    }

    #region Keys
    public void SetPrimaryKey<TEntity>(Expression<Func<TEntity, int>> keyselect)
    {
        if (tryGetMemberMap(keyselect, out var entityKey))
            mappings.Add(new Mapping.PrimaryKey() { Entity = entityKey });
    }

    public void SetPrimaryKey<TEntity>() where TEntity : IHasID
    {
        var p = Expression.Parameter(typeof(TEntity), "e");
        // Builds e => ((IHasID)e).ID; for Device, the member name ID then resolves to Device's own
        // public ID property.
        SetPrimaryKey(Expression.Lambda<Func<TEntity, int>>(Expression.Property(Expression.Convert(p, typeof(IHasID)), typeof(IHasID).GetMethod("get_ID")!), p));
    }
    #endregion

    private bool tryGetMemberMap<TEntity>(Expression<Func<TEntity, int>> expr, out Map? map)
    {
        map = null;
        var t = typeof(TEntity);

        // Only a direct member access such as x => x.ID passes; a body that is a method call is
        // rejected.
        if (expr.Body is not MemberExpression memberExpr)
            return false;

        var propName = memberExpr.Member.Name;
        // Looked up by name among TEntity's properties, so a field, even a public one, does not
        // resolve; if several properties share the name, the first is used.
        var pi = t.GetProperties(BindingFlagsSlim.Public).Where(p => p.Name == propName).FirstOrDefault();

        if (pi is null)
            return false;

        map = new Map(t, pi);
        return true;
    }

    [System.Diagnostics.DebuggerDisplay("{Type.Name} {Info.Name}")]
    public record Map(Type Type, PropertyInfo Info);

    public class Mapping
    {
        #region Keys

        public Map Entity { get; set; }

        public class ForeignKey : Mapping
        {
            public Map Reference { get; set; }
        }

        public class PrimaryKey : Mapping { }

        public class Enum : Mapping
        {
            public Type EnumType { get; set; }
        }
        #endregion
    }
}
