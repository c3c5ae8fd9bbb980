/*
 * Checks the answers of PermissionController and PageAuthController for the "Sales.Order" business
 * against the data they load. The tests cover actions, auth items checked by id or by entity, and
 * page action lists. No test depends on another. Each test calls the controller and compares the
 * result with the expected grant.
 */
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Services.Common.Biz.Controllers;
using VALRELIO.Services.Common.Controllers;
using Xunit;

namespace VALRELIO.Services.Common.Tests
{
    /// <summary>
    /// The permission jobs through the controllers, on the platform data that ships with the stand-in.
    /// </summary>
    public class PermissionTests
    {
        private const string Biz = "Sales.Order";

        /// <summary>
        /// xUnit builds a new class instance for each test case, so each test gets its own
        /// controller.
        /// </summary>
        private readonly PermissionController _controller = new PermissionController();

        [Theory]
        [InlineData("Close", null, false)]
        [InlineData("Print", null, false)]
        [InlineData("Save", null, true)]
        [InlineData("Save", 2L, true)]
        public void ActionDemandChecksTheItemTheGrantAndTheData(string action, object id, bool expected)
        {
            // With no id, Close and Print are denied and Save is granted. With id 2, Save stays
            // granted.
            Assert.Equal(expected, _controller.ActionDemand(Biz, "OrderEdit", null, action, id));
        }

        [Theory]
        [InlineData("View", 1, true)]
        [InlineData("Approve", 5, true)]
        public void AuthItemDemandByIdChecksTheDataUnlessTheItemIsADataOperation(string item, int id, bool expected)
        {
            Assert.Equal(expected, _controller.AuthItemDemandById(Biz, item, id));
        }

        [Fact]
        public void AuthItemDemandByEntityChecksTheEntityById()
        {
            // The entity's own type name matches Biz, so only its ID changes between the two
            // calls.
            var entity = new VALRELIOEntity("Sales.Order") { ID = 2 };

            Assert.True(_controller.AuthItemDemandByEntity(Biz, "View", entity));
            entity.ID = 3;
            // The same entity flips from granted to denied when ID goes from 2 to 3, so the result
            // depends on the ID.
            Assert.False(_controller.AuthItemDemandByEntity(Biz, "View", entity));
        }

        [Fact]
        public void PageAuthListsGiveThePageActionsWithAnItem()
        {
            var pageAuth = new PageAuthController();

            // Assert.Equal on sequences also checks order, so the expected order is Save, then
            // Print.
            Assert.Equal(new[] { "Save", "Print" }, _controller.GetPageAuthActionList(Biz, "OrderEdit"));
            Assert.Equal(new[] { "Save", "Print" }, pageAuth.GetPageAuthList(Biz, "OrderEdit"));
            Assert.Empty(_controller.GetPageAuthActionList(Biz, "OrderList"));
            Assert.Empty(pageAuth.GetPageAuthList(Biz, "Unknown"));
            // An unknown page gives an empty list, but an empty page name gives null.
            Assert.Null(pageAuth.GetPageAuthList(Biz, ""));
        }

        [Theory]
        [InlineData("Delete", "edit", true)]
        [InlineData("Delete", "view", false)]
        [InlineData("Delete", null, false)]
        [InlineData("Save", "view", true)]
        public void AnItemForAStateAnswersForThatStateAndOneWithNoStateForEvery(string action, string state, bool expected)
        {
            // The id is null here, so only the item and state decide. Delete needs "edit", while
            // Save passes even under "view".
            Assert.Equal(expected, _controller.ActionDemand(Biz, "OrderEdit", state, action, null));
        }

        [Theory]
        [InlineData("View", 3, false)]
        [InlineData("Export", 99, true)]
        public void TheDataPermissionDecidesAnId(string item, int id, bool expected)
        {
            Assert.Equal(expected, _controller.AuthItemDemandById(Biz, item, id));
        }
    }
}
