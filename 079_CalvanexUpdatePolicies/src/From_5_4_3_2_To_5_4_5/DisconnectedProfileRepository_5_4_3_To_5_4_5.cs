/*
 * Reads and writes the Profile table through raw SQL on an INativeDbConnection, without entity
 * tracking. GetAll loads Id, Name and ExamArea into detached objects. Callers edit those objects
 * and pass the changed ones back to Update, which issues one UPDATE statement per profile.
 */
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Calvanex.UpdatePolicies.From_5_4_3_2_To_5_4_5
{
    public class DisconnectedProfileRepository_5_4_3_To_5_4_5
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedProfileRepository_5_4_3_To_5_4_5(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<Profile_5_4_3_To_5_4_5> GetAll()
        {
            var profiles = new LinkedList<Profile_5_4_3_To_5_4_5>();
            // A database NULL in ExamArea becomes a null string, which the profile later treats
            // the same as having no areas.
            var entities = _nativeDbConnection.GetList(
                "SELECT Id, Name, ExamArea FROM Profile;", reader => new Profile_5_4_3_To_5_4_5
                {
                    Id = reader.GetInt32(0),
                    Name = reader.GetString(1),
                    ExamArea = !reader.IsDBNull(2) ? reader.GetString(2) : null
                });
            foreach (Profile_5_4_3_To_5_4_5 profile in entities)
            {
                profiles.AddLast(profile);
            }

            return profiles;
        }

        public void Update(ICollection<Profile_5_4_3_To_5_4_5> entities)
        {
            // Single quotes are doubled so that values stay inside the SQL literals; for example,
            // O'Neil is written as 'O''Neil'. A null Name formats as an empty string, giving Name
            // = ''. A blank or whitespace ExamArea is written as SQL NULL; any other value is
            // quoted.
            foreach (Profile_5_4_3_To_5_4_5 profile in entities)
                _nativeDbConnection.ExecuteUpdate(string.Format("UPDATE Profile SET Name = '{0}', ExamArea = {1} WHERE Id = {2};",
                    profile.Name == null ? null : profile.Name.Replace("'", "''"),
                    !string.IsNullOrWhiteSpace(profile.ExamArea) ? "\'" + profile.ExamArea.Replace("'", "''") + "\'" : "NULL", profile.Id));
        }
    }
}
