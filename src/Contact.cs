/*
 * Maps rows of the Contacts table to Contact objects and writes them back. GetContacts reads every
 * row, AddContact and UpdateContact write the current property values, and RemoveContact deletes
 * the contact together with its loans in one transaction. Name, Address and Comment go through
 * SecurityElement.Escape on the way in and SQLiteDatabase.RetrieveOriginal on the way out, while
 * the phone and email fields are stored and read as they are. Equals and GetHashCode compare every
 * stored field, ID included, so two objects with the same values count as equal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;

namespace Easy_Disk_Catalog_Maker
{
    public class Contact
    {
        public long ID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string HomePhone { get; set; }
        public string MobilePhone { get; set; }
        public string Email { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// ToArray runs the query and builds every object before returning, so callers get a fixed
        /// snapshot and the database is read only once per call.
        /// </summary>
        public static IEnumerable<Contact> GetContacts()
        {
            var sqLiteDatabase = new SQLiteDatabase(false);
            return (from DataRow dataRow in sqLiteDatabase.GetDataTable(
                    "Select id, Name, Address, HomePhone, MobilePhone, Email, Comment From Contacts").Rows
                    select new Contact
                    {
                        // long.Parse throws if the id column holds anything that is not a whole
                        // number.
                        ID = long.Parse(dataRow["id"].ToString()),
                        Name = SQLiteDatabase.RetrieveOriginal(dataRow["Name"].ToString()),
                        Address = SQLiteDatabase.RetrieveOriginal(dataRow["Address"].ToString()),
                        HomePhone = dataRow["HomePhone"].ToString(),
                        MobilePhone = dataRow["MobilePhone"].ToString(),
                        Email = dataRow["Email"].ToString(),
                        Comment = SQLiteDatabase.RetrieveOriginal(dataRow["Comment"].ToString())
                    }).ToArray();
        }

        /// <summary>
        /// Leaves ID at whatever Insert returned, so a failed insert also leaves ID at 0.
        /// </summary>
        public bool AddContact()
        {
            var sqLiteDatabase = new SQLiteDatabase(false);
            var newContactData = new Dictionary<string, string>
            {
                {
                    "Name", SecurityElement.Escape(Name)
                },
                {
                    "Address", SecurityElement.Escape(Address)
                },
                {
                    "HomePhone", HomePhone
                },
                {
                    "MobilePhone", MobilePhone
                },
                {
                    "Email", Email
                },
                {
                    "Comment", SecurityElement.Escape(Comment)
                }
            };
            // Insert returns the new row id, and 0 stands for failure, which is why the return
            // value compares against 0L.
            ID = sqLiteDatabase.Insert("Contacts", newContactData);
            return !ID.Equals(0L);
        }

        /// <summary>
        /// Every listed column is overwritten, so a null or empty property replaces what was
        /// stored; the row is picked by ID alone.
        /// </summary>
        public bool UpdateContact()
        {
            var sqLiteDatabase = new SQLiteDatabase(false);

            var updatedContactData = new Dictionary<string, string>
            {
                {
                    "Name", SecurityElement.Escape(Name)
                },
                {
                    "Address", SecurityElement.Escape(Address)
                },
                {
                    "HomePhone", HomePhone
                },
                {
                    "MobilePhone", MobilePhone
                },
                {
                    "Email", Email
                },
                {
                    "Comment", SecurityElement.Escape(Comment)
                }
            };
            return sqLiteDatabase.Update("Contacts", updatedContactData, " id = '" + ID + "'");
        }

        /// <summary>
        /// Deletes the contact, frees the disks of its open loans, then removes all its loan rows,
        /// in that order, on one database object.
        /// </summary>
        public bool RemoveContact()
        {
            // Unlike the other methods this object is built with true, and the method ends with
            // CommitTransaction on it.
            var sqLiteDatabase = new SQLiteDatabase(true);

            // If the contact row cannot be deleted nothing further is touched and false is
            // returned.
            if (!sqLiteDatabase.Delete("Contacts", $" id = '{ID}'")) return false;

            var loanData = new Dictionary<string, string> {{"LoanID", "0"}};
            // Only loans with Returned = '0' are still open; each one's disks get LoanID "0" so
            // they no longer point at a loan that is about to go.
            foreach (DataRow dataRow in sqLiteDatabase
                .GetDataTable($"SELECT id FROM Loan WHERE ContactID = '{ID}' AND Returned ='0'").Rows)
            {
                sqLiteDatabase.Update("Disks", loanData, $" LoanID = '{dataRow["id"]}'");
            }

            // Runs after the disks are freed because the loan ids are read from these rows;
            // returned loans are removed here too.
            sqLiteDatabase.Delete("Loan", $" ContactID = '{ID}'");
            sqLiteDatabase.CommitTransaction();
            return true;
        }

        /// <summary>
        /// The exact type check means an instance of a subclass is never equal to a Contact.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(Contact)) return false;
            return Equals((Contact) obj);
        }

        public bool Equals(Contact other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.ID == ID
                   && Equals(other.Name, Name)
                   && Equals(other.Address, Address)
                   && Equals(other.HomePhone, HomePhone)
                   && Equals(other.MobilePhone, MobilePhone)
                   && Equals(other.Email, Email)
                   && Equals(other.Comment, Comment);
        }

        /// <summary>
        /// Uses the same fields as Equals, so equal contacts give equal hashes; unchecked lets the
        /// multiply by 397 wrap instead of throwing on overflow, and a null string adds 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ID.GetHashCode();
                hashCode = hashCode * 397 ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (Address != null ? Address.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (HomePhone != null ? HomePhone.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (MobilePhone != null ? MobilePhone.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (Email != null ? Email.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (Comment != null ? Comment.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
