/*
 * Extension methods that set an object's owner and name and return the same instance, so calls can
 * be chained. SetOwner with a signature goes through OwnedBy, which takes the owner from the
 * signature's sender and the name from its Purpose. Without a signature, the object is recorded as
 * its own owner.
 */
using NorleRo.Logging;

namespace NorleRo.Interfaces
{
    public static class IOwnerExtensions
    {
        public static void SetOwner(this IMayHaveOwner self, LogSigniature owner = null)
        {
            if(owner != null)
            {
                self.OwnedBy(owner);
                return;
            }

            self.Owner = self;
        }

        public static TAnything OwnedBy<TAnything>(this TAnything self, LogSigniature singature) where TAnything : IMayHaveOwner
        {
            // The sender is cast to IOwner, so a sender that does not implement it throws here.
            return OwnedBy(self, (IOwner)singature.sender, singature.Purpose);
        }

        public static TAnything OwnedBy<TAnything>(this TAnything self, IOwner owner, string purpose) where TAnything : IMayHaveOwner
        {
            self.Owner = owner;
            // An empty purpose keeps the object's current name.
            return self.Named(purpose);
        }
    }

    public static class BaseInterfaceExtensions
    {
        public static TAnything Named<TAnything>(this TAnything self, string name) where TAnything : IMayHaveName
        {
            // An empty string leaves the existing name in place.
            if (name != "")
                self.Name = name;
            return self;
        }

        public static bool HasName(this IMayHaveName self)
        {
            // Null and empty both count as having no name.
            return self.Name != null && self.Name != "";
        }

        public static string NameOr(this IMayHaveName self, string alternative)
        {
            if (!self.HasName())
                return alternative;
            return self.Name;
        }

        public static TAnything Named<TAnything>(this TAnything self, IHasName name) where TAnything : IMayHaveName
        {
            // Unlike the string overload, this copies the other name even when it is empty.
            self.Name = name.Name;
            return self;
        }
    }
}
