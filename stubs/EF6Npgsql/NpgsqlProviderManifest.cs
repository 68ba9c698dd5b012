// Stand-in replacement for the EF6 Npgsql provider (EntityFramework6.Npgsql), written for this project:
// the provider manifest, mapping PostgreSQL store types to EDM types and back.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Text;
using System.Xml;

namespace EF6Npgsql
{
    public class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "PostgreSQL";

        /// <summary>
        /// The token is ignored, and the same embedded manifest is read whatever it is. The
        /// manifest of EntityFramework6.Npgsql differs: it takes the PostgreSQL server version as
        /// its token.
        /// </summary>
        public NpgsqlProviderManifest(string token)
            : base(Resource("ProviderManifest.xml"))
        {
        }

        internal static XmlReader Resource(string name)
        {
            var stream = typeof(NpgsqlProviderManifest).Assembly.GetManifestResourceStream("EF6Npgsql." + name);
            if (stream == null)
                throw new InvalidOperationException("Missing embedded resource " + name);
            return XmlReader.Create(stream);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            if (informationType == StoreSchemaDefinition || informationType == StoreSchemaDefinitionVersion3)
                return Resource("StoreSchemaDefinition.xml");
            if (informationType == StoreSchemaMapping || informationType == StoreSchemaMappingVersion3)
                return Resource("StoreSchemaMapping.xml");
            throw new NotSupportedException("Provider information " + informationType + " is not available.");
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            string name = storeType.EdmType.Name.ToLowerInvariant();
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            var edm = PrimitiveType.GetEdmPrimitiveType(kind);
            int? maxLength = Facet(storeType, MaxLengthFacetName);
            switch (name)
            {
                case "text":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "varchar":
                case "bpchar":
                    return maxLength.HasValue
                        ? TypeUsage.CreateStringTypeUsage(edm, true, name == "bpchar", maxLength.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, true, name == "bpchar");
                case "bytea":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "numeric":
                    int? precision = Facet(storeType, PrecisionFacetName), scale = Facet(storeType, ScaleFacetName);
                    return precision.HasValue
                        ? TypeUsage.CreateDecimalTypeUsage(edm, (byte)precision.Value, (byte)(scale ?? 0))
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                case "date":
                case "timestamp":
                case "timestamptz":
                    return TypeUsage.CreateDateTimeTypeUsage(edm, (byte?)Facet(storeType, PrecisionFacetName));
                case "interval":
                    return TypeUsage.CreateTimeTypeUsage(edm, (byte?)Facet(storeType, PrecisionFacetName));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var store = StoreType(StoreTypeName(kind));
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    int? maxLength = Facet(edmType, MaxLengthFacetName);
                    bool fixedLength = Facet(edmType, FixedLengthFacetName) == 1;
                    if (!maxLength.HasValue)
                        return TypeUsage.CreateStringTypeUsage(store, true, false);
                    return TypeUsage.CreateStringTypeUsage(StoreType(fixedLength ? "bpchar" : "varchar"), true, fixedLength, maxLength.Value);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(store, false);
                case PrimitiveTypeKind.Decimal:
                    int? precision = Facet(edmType, PrecisionFacetName), scale = Facet(edmType, ScaleFacetName);
                    return precision.HasValue
                        ? TypeUsage.CreateDecimalTypeUsage(store, (byte)precision.Value, (byte)(scale ?? 0))
                        : TypeUsage.CreateDecimalTypeUsage(store);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(store, (byte?)Facet(edmType, PrecisionFacetName));
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(store, (byte?)Facet(edmType, PrecisionFacetName));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(store);
            }
        }

        // The PostgreSQL type used for an EDM primitive kind (also used for casts and parameters).
        internal static string StoreTypeName(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.Time: return "interval";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.Binary: return "bytea";
                // A DateTimeOffset kind throws here, as do other unlisted kinds, whereas
                // EntityFramework6.Npgsql maps DateTimeOffset to timestamptz.
                default: throw new NotSupportedException("No PostgreSQL type for " + kind);
            }
        }

        private PrimitiveType StoreType(string name)
        {
            foreach (var type in GetStoreTypes())
                if (type.Name == name)
                    return type;
            throw new NotSupportedException("Unknown store type " + name);
        }

        // A facet as an int (bools as 0/1), or null when it is absent, unbounded or unset.
        private static int? Facet(TypeUsage type, string name)
        {
            Facet facet;
            if (!type.Facets.TryGetValue(name, false, out facet) || facet.IsUnbounded || facet.Value == null)
                return null;
            if (facet.Value is bool)
                return (bool)facet.Value ? 1 : 0;
            return Convert.ToInt32(facet.Value);
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '\\';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            var sb = new StringBuilder();
            foreach (char c in argument)
            {
                if (c == '\\' || c == '%' || c == '_')
                    sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }

        public override bool SupportsInExpression()
        {
            return true;
        }
    }
}
