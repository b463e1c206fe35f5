/*
 * Checks field lookup against the test database: a descriptor cache filled by key hands its
 * descriptor to the record resolver, which reads that field's value off a contact. The resolver's
 * own lookup matches display names regardless of case, but only within the record type it is asked
 * for.
 */
using Act.Framework;
using FieldCache;
using FieldResolution;
using Xunit;

namespace GALVONIX.Tests
{
    public class FieldResolutionTests
    {
        readonly ActFramework framework = ActTestDatabase.LogOn();

        [Fact]
        public void CacheFindsContactFieldByNameAndResolverReadsIt()
        {
            var cache = new FieldDescriptorCache(framework);
            var carl = framework.Contacts.GetContactsByID(null, new[] { ActTestDatabase.Carl })[0];

            cache.AddFieldDescriptor("37502");

            Assert.Equal("carl@acme.example", new RecordFieldResolver(framework).GetFieldValue(cache.GetFieldDescriptor("37502"), carl));
            // Only the key added above is in the cache, so asking for a display name that was
            // never added gives null.
            Assert.Null(cache.GetFieldDescriptor("City"));
        }

        [Theory]
        [InlineData("COMPANY", "Company", "Company")]
        [InlineData("city", "Company", "City")]
        [InlineData("City", "Contact", null)]
        public void ResolverFindsFieldOfRecordTypeIgnoringCase(string name, string type, string expected)
        {
            // The type text is parsed into RecordType, and the null-conditional gives null when
            // nothing is found, as in the third row where the name is looked up under Contact
            // instead of Company.
            Assert.Equal(expected, new RecordFieldResolver(framework).FindFieldDescriptor(name, (RecordType)System.Enum.Parse(typeof(RecordType), type))?.DisplayName);
        }
    }
}
