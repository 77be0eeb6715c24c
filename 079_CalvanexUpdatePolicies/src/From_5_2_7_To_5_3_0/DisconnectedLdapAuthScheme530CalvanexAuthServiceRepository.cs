/*
 * Inserts scheme records into the authentication service's applied-schemes table on a connection
 * passed in, running one parameterized INSERT per record. Both the column list and the parameter
 * names come from LdapAuthScheme530's public properties by reflection, so every property must
 * match a column of the same name.
 */
using System.Data;
using System.Linq;

namespace Calvanex.UpdatePolicies.From_5_2_7_To_5_3_0
{
	/// <summary>
	/// The authentication service's store of applied schemes (olimpauth."AppliedLdapAuthSchemes",
	/// a column a property), written on the policy's own connection and transaction.
	/// </summary>
	public class DisconnectedLdapAuthScheme530CalvanexAuthServiceRepository
	{
		private readonly IDbConnection _connection;

		public DisconnectedLdapAuthScheme530CalvanexAuthServiceRepository(IDbConnection connection)
		{
			_connection = connection;
		}

		public void Insert(params LdapAuthScheme530[] schemes)
		{
			var properties = typeof(LdapAuthScheme530).GetProperties();
			// Quoted identifiers keep the property names' case, so the columns must be spelled
			// exactly like the properties.
			var sql = string.Format(@"INSERT INTO olimpauth.""AppliedLdapAuthSchemes"" ({0}) VALUES ({1});",
				string.Join(", ", properties.Select(p => "\"" + p.Name + "\"")),
				string.Join(", ", properties.Select(p => "@" + p.Name)));

			foreach (var scheme in schemes)
			{
				using (var cmd = _connection.CreateCommand())
				{
					cmd.CommandText = sql;
					foreach (var property in properties)
					{
						var parameter = cmd.CreateParameter();
						parameter.ParameterName = "@" + property.Name;
						var value = property.GetValue(scheme, null);
						// Enum values are written as their int value, and null values as DBNull.
						parameter.Value = property.PropertyType.IsEnum ? (int)value : value ?? System.DBNull.Value;
						cmd.Parameters.Add(parameter);
					}
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
