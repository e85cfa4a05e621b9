/*
 * Round-trips record, request and answer types through their GetSerialization and
 * LoadSerialization pair and checks their plain properties with Same.Properties. Collection items
 * and nested objects are compared one at a time because that helper skips them. Other tests cover
 * IEditableObject cancel, how loading reads partial or numeric text, the duplicate rules for
 * categories, derived e-mail fields and the date text helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xunit;

namespace CommonLibrary.Tests
{
    public class RecordTests
    {
        /// <summary>
        /// Minute and second below ten show whether the long date text pads them, and the time of
        /// day shows which part the Budget round trip keeps.
        /// </summary>
        static readonly DateTime Created = new DateTime(2026, 3, 7, 14, 5, 9);

        [Fact]
        public void AddressBookRoundTripKeepsEveryField()
        {
            // The note holds markup characters, so the round trip also shows they are stored in
            // the text and read back unchanged.
            var entry = new AddressBook
            {
                CreateDate = Created, UpdateDate = Created.AddDays(2), Name = "Ann Lee", StreetAddress = "1 Main St",
                StreetAddress2 = "Apt 2", City = "Springfield", State = "IL", Zip = "62701", Country = "USA",
                HomePhone = "555-0100", CellPhone = "555-0101", WorkPhone = "555-0102", FaxNumber = "555-0103",
                Email = "ann@example.com", AlternateEmail = "ann2@example.com", Note = "a <note> & more",
                EditOption = EditOption.Delete, Check = true
            };
            // CancelEdit after BeginEdit is expected to restore the value held at BeginEdit.
            IEditableObject edit = entry;
            edit.BeginEdit();
            entry.Name = "Changed";
            edit.CancelEdit();
            Assert.Equal("Ann Lee", entry.Name);

            Same.Properties(entry, Same.RoundTrip(entry));
        }

        [Fact]
        public void AddressBookLoadReadsOnlyOneAsCheckAndEditOptionByNameOrNumber()
        {
            var entry = new AddressBook { City = "Kept", Check = true };
            // Only elements present in the text are applied, so City keeps its earlier value.
            // Check is expected to be true only for the text 1, so "true" reads as false, and
            // EditOption accepts its enum name.
            entry.LoadSerialization("<AddressBook><Name>Bo</Name><Check>true</Check><EditOption>DoNotSave</EditOption></AddressBook>");
            Assert.Equal("Bo", entry.Name);
            Assert.Equal("Kept", entry.City);
            Assert.False(entry.Check);
            Assert.Equal(EditOption.DoNotSave, entry.EditOption);

            // Numeric text 1 for EditOption is expected to give Delete.
            entry.LoadSerialization("<AddressBook><Check>1</Check><EditOption>1</EditOption></AddressBook>");
            Assert.True(entry.Check);
            Assert.Equal(EditOption.Delete, entry.EditOption);
        }

        [Fact]
        public void BudgetRoundTripKeepsAmountsCategoryAndTheDateOfCreation()
        {
            var budget = new Budget("Groceries", 450.25m) { Spending = 120.5m, Remaining = 329.75m, CreatedDate = Created, EditOptions = EditOption.DoNotSave };
            IEditableObject edit = budget;
            edit.BeginEdit();
            budget.Goal = 1;
            // CancelEdit should take Goal from 1 back to 450.25.
            edit.CancelEdit();
            Assert.Equal(450.25m, budget.Goal);

            var loaded = Same.RoundTrip(budget);

            // Only the date part of CreatedDate survives the round trip, so the time is copied
            // back before the rest is compared.
            Assert.Equal(Created.Date, loaded.CreatedDate);
            loaded.CreatedDate = budget.CreatedDate;
            Same.Properties(budget, loaded);
            // EditOptions is written by enum name under the element EditOption.
            Assert.Contains("<EditOption>DoNotSave</EditOption>", budget.GetSerialization());
        }

        [Fact]
        public void CategoriesRefuseALiveDuplicateButNotADeletedOne()
        {
            var categories = new MyCategoires();
            Assert.True(categories.AddNewCategory("Food"));
            // The duplicate check ignores case.
            Assert.False(categories.AddNewCategory("FOOD"));

            // SetDeleteFlag matches the name regardless of case and marks the record deleted while
            // keeping it in the list.
            categories.SetDeleteFlag("food");
            Assert.Equal(EditOption.Delete, categories[0].MyEditOption);
            // A deleted record does not block a new one with the same name.
            Assert.True(categories.AddNewCategory("Food"));
            Assert.True(categories.AddNewCategory("Rent"));
            // With two records named Food, the flag is expected on index 1, the one added after
            // the first was deleted.
            categories.SetDeleteFlag("Food");
            Assert.Equal(EditOption.Delete, categories[1].MyEditOption);
            // Deleted records still count, giving three.
            Assert.Equal(3, categories.Count);

            var loaded = new MyCategoires();
            loaded.LoadSerialization(categories.GetSerialization());
            Assert.Equal(3, loaded.Count);
            for (int i = 0; i < categories.Count; i++)
            {
                Same.Properties(categories[i], loaded[i]);
            }

            // Every record ends up deleted, whatever its earlier state.
            categories.ResetAllRecordToDelete();
            Assert.All(categories, c => Assert.Equal(EditOption.Delete, c.MyEditOption));
        }

        [Fact]
        public void EmailMessagesRoundTripWithSentUserAndNoSubject()
        {
            var first = new EmailMessage { ID = 4, From = "me@example.com", To = "a@example.com", Bcc = "b@example.com", Subject = "Hi", Message = "<p>Hello</p>", Date = Created };
            var second = new EmailMessage { ID = 5, Cc = "c@example.com", Date = Created };
            // SentUser puts "To: " before the To and Bcc addresses, each followed by a comma.
            Assert.Equal("To: a@example.com,b@example.com,", first.SentUser);
            // With only Cc set, that address alone appears.
            Assert.Equal("To: c@example.com,", second.SentUser);
            // An unset subject reads as the text NO SUBJECT.
            Assert.Equal("NO SUBJECT", second.Subject);

            var messages = new EmailMessages { first, second };
            var loaded = new EmailMessages();
            loaded.LoadSerialization(messages.GetSerialization());

            Assert.Equal(2, loaded.Count);
            Same.Properties(first, loaded[0]);
            Same.Properties(second, loaded[1]);
        }

        [Fact]
        public void EmailMessageRequestsRoundTrip()
        {
            var save = new SaveEmailMessageInputParam { SecureKey = "k1" };
            // The nested message is compared on its own after the round trip because
            // Same.Properties skips it.
            save.MailMessage = new EmailMessage { ID = 9, To = "a@example.com", Subject = "Saved", Message = "Body", Date = Created };
            var loadedSave = Same.RoundTrip(save);
            Assert.Equal("k1", loadedSave.SecureKey);
            Same.Properties(save.MailMessage, loadedSave.MailMessage);

            Same.Properties(new GetEmailMessageInputParam { SecureKey = "k2" }, Same.RoundTrip(new GetEmailMessageInputParam { SecureKey = "k2" }));
            var delete = new DeleteEmailMessageInputParam { SecureKey = "k3", ID = 12 };
            Same.Properties(delete, Same.RoundTrip(delete));
        }

        [Fact]
        public void EmailTemplateRequestsAndAnswersRoundTrip()
        {
            var input = new EmailTemplateInput { SecureKey = "k" };
            // The nested template is likewise compared separately after the round trip.
            input.EmailTemplate = new Template { TempateID = 3, Name = "Welcome", Message = "<h1>Hi</h1>" };
            var loadedInput = Same.RoundTrip(input);
            Assert.Equal("k", loadedInput.SecureKey);
            Same.Properties(input.EmailTemplate, loadedInput.EmailTemplate);

            // Each template in the answer's list is compared item by item, since the list itself
            // is not a plain property.
            var output = new GetTemplateOutput();
            output.Tempates.Add(new Template { TempateID = 1, Name = "One", Message = "<b>1</b>" });
            output.Tempates.Add(new Template { TempateID = 2, Name = "Two", Message = "<b>2</b>" });
            var loadedOutput = Same.RoundTrip(output);
            Assert.Equal(2, loadedOutput.Tempates.Count);
            Same.Properties(output.Tempates[0], loadedOutput.Tempates[0]);
            Same.Properties(output.Tempates[1], loadedOutput.Tempates[1]);

            Same.Properties(new EmailTemplateOuput { TempateID = 7 }, Same.RoundTrip(new EmailTemplateOuput { TempateID = 7 }));
            var get = new GetTemplateInput { IsAdmin = true, SecureKey = "g" };
            Same.Properties(get, Same.RoundTrip(get));
            var delete = new DeleteTemplateInput { TempateID = 8, SecureKey = "d" };
            Same.Properties(delete, Same.RoundTrip(delete));
        }

        [Fact]
        public void ReceiptSearchRoundTrips()
        {
            var user = new UserInfo { UserID = 21, FirstName = "Ann", LastName = "Lee", Email = "ann@example.com" };
            var input = new SearchReceiptIntputParams(new DateTime(2026, 1, 1), new DateTime(2026, 1, 31), user);
            var loadedInput = Same.RoundTrip(input);
            // Dates are checked directly and the nested user on its own, since Same.Properties
            // does not reach into UserInfo.
            Assert.Equal(input.StarDate, loadedInput.StarDate);
            Assert.Equal(input.EndDate, loadedInput.EndDate);
            Same.Properties(user, loadedInput.UserInfo);

            var output = new SearchReceiptOutputParams();
            output.Transactions.Add(new TransactionDetail { ID = 1, Date = Created, Description = "Coffee", Amount = 3.75m });
            output.Transactions.Add(new TransactionDetail { ID = 2, Date = Created.AddDays(1), Description = "Books", Amount = 42.10m });
            var loadedOutput = Same.RoundTrip(output);
            Assert.Equal(2, loadedOutput.Transactions.Count);
            Same.Properties(output.Transactions[0], loadedOutput.Transactions[0]);
            Same.Properties(output.Transactions[1], loadedOutput.Transactions[1]);
        }

        [Fact]
        public void UserSearchAndUpdateRoundTrip()
        {
            var search = new SearchUsersIntputParams { SecureKey = "s", LoginUserEmail = "admin@example.com", LoginUserPassword = "pw", SearchEmail = "ann@", SearchFirstName = "Ann", SearchLastName = "Lee" };
            Same.Properties(search, Same.RoundTrip(search));

            var found = new SearchUsersOutputParams();
            found.UserList.Add(new UserInfo { UserID = 1, FirstName = "Ann", LastName = "Lee", Email = "ann@example.com" });
            found.UserList.Add(new UserInfo { UserID = 2, FirstName = "Bo", LastName = "Ray", Email = "bo@example.com" });
            var loadedFound = Same.RoundTrip(found);
            Assert.Equal(2, loadedFound.UserList.Count);
            Same.Properties(found.UserList[0], loadedFound.UserList[0]);
            Same.Properties(found.UserList[1], loadedFound.UserList[1]);

            // Built from a found user; SoftwareType is checked separately next to the nested user.
            var update = new UpdateUserInputParams(found.UserList[1]) { SoftwareType = SoftwareTypes.MyHomeSoftware };
            var loadedUpdate = Same.RoundTrip(update);
            Same.Properties(update.UserInfo, loadedUpdate.UserInfo);
            Assert.Equal(SoftwareTypes.MyHomeSoftware, loadedUpdate.SoftwareType);
        }

        [Fact]
        public void WebVersionHelperRoundTrip()
        {
            // The values given to the constructor must all survive the round trip.
            var helper = new WebVersionHelper("key", "ann@example.com", "secret", "2.1.0.3", SoftwareTypes.MyHomeSoftware, 42);
            Same.Properties(helper, Same.RoundTrip(helper));
        }

        [Fact]
        public void DateTextPairAndDeleteList()
        {
            // Dates are written month/day/year without zero padding, and the long form adds
            // 24-hour time with unpadded minute and second.
            Assert.Equal("3/7/2026", ObjectHelperClass.ConvertToUSAShortDateTime(Created));
            Assert.Equal("3/7/2026 14:5:9", ObjectHelperClass.ConvertToUSALongDateTime(Created));
            // Parsing the long text restores the full value, while the short parser keeps only the
            // date.
            Assert.Equal(Created, ObjectHelperClass.ConvertFromUSAToLocalTimeLongDatetime("3/7/2026 14:5:9"));
            Assert.Equal(Created.Date, ObjectHelperClass.ConvertFromUSAToLocalTimeShortDatetime("3/7/2026 14:5:9"));

            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            var document = new System.Xml.XmlDocument();
            // The output is expected to have a DeleteRecords root with one child per Guid, in list
            // order, each holding the Guid's standard text.
            document.LoadXml(ObjectHelperClass.BuildDeleteXML(new List<Guid> { first, second }));
            Assert.Equal("DeleteRecords", document.DocumentElement.Name);
            Assert.Equal(first.ToString(), document.DocumentElement.ChildNodes[0].InnerText);
            Assert.Equal(second.ToString(), document.DocumentElement.ChildNodes[1].InnerText);
        }
    }
}
