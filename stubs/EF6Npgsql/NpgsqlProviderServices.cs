// Stand-in replacement for the EF6 Npgsql provider (EntityFramework6.Npgsql), written for this project:
// the DbProviderServices that EF6 finds under the invariant name "Npgsql".
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using Npgsql;
using NpgsqlTypes;

namespace EF6Npgsql
{
    /// <summary>
    /// DbCreateDatabase, DbDatabaseExists and DbDeleteDatabase are not overridden here, so they
    /// fall to DbProviderServices, which throws ProviderIncompatibleException; the services of
    /// EntityFramework6.Npgsql implement all three.
    /// </summary>
    public sealed class NpgsqlProviderServices : DbProviderServices
    {
        // EF's configuration loader reads this field.
        public static readonly NpgsqlProviderServices Instance = new NpgsqlProviderServices();

        private NpgsqlProviderServices()
        {
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            command.CommandText = new SqlGenerator(command).Generate(commandTree);
            foreach (var parameter in commandTree.Parameters)
            {
                if (!command.Parameters.Contains(parameter.Key))
                    command.Parameters.Add(CreateParameter(parameter.Key, parameter.Value, null));
            }
            return CreateCommandDefinition(command);
        }

        /// <summary>
        /// The connection is neither opened nor read, and the token is always this fixed string,
        /// whereas EntityFramework6.Npgsql returns the server version it reads from the connection.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return NpgsqlProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlProviderManifest(manifestToken);
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            parameter.Value = ClrValue(value);
        }

        // A typed Npgsql parameter for an EDM/store type; value may be null (set later by EF).
        internal static NpgsqlParameter CreateParameter(string name, TypeUsage type, object value)
        {
            var parameter = new NpgsqlParameter();
            parameter.ParameterName = name;
            var primitive = type.EdmType as PrimitiveType;
            if (primitive != null)
                parameter.NpgsqlDbType = DbTypeFor(primitive.PrimitiveTypeKind);
            parameter.Value = value == null ? DBNull.Value : ClrValue(value);
            return parameter;
        }

        private static object ClrValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            if (value is char)
                return value.ToString();
            if (value is byte || value is sbyte)
                return Convert.ToInt16(value);
            return value;
        }

        private static NpgsqlDbType DbTypeFor(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                default: throw new NotSupportedException("No Npgsql type for " + kind);
            }
        }
    }
}
