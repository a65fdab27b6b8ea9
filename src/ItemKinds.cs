// Item kinds as WorldItem.Type, inventory kinds and Collection.Type number them; only the members code names.
public enum ItemKinds
{
    BADGE = 16,
}

namespace GameProtobuf
{
    public sealed partial class Collection
    {
        public static class Types
        {
            public enum Type
            {
                Knowlegdecrypto = 8,
                Fakenews = 10,
            }
        }
    }
}
