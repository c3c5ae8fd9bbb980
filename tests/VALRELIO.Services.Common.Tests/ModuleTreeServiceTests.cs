/*
 * Tests the module tree service that ServiceFactory.GetService hands out, which in the stub is a
 * new instance of the Biz class matching the interface's Tier2 name. Each test builds ModuleTree
 * nodes with Node, writes them through InsertMouduleTree or the generic tree calls, reads them
 * back and compares their FullCode arrays from Codes. The expected arrays are in ordinal FullCode
 * order, the order the stub's Select sorts rows into. Tags go in bare or comma-edged and are
 * expected back wrapped in commas, with an untagged node read as ",all,".
 */
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.Common.Entities;
using VALRELIO.Services.Common.Services;
using Xunit;

namespace VALRELIO.Services.Common.Tests
{
    /// <summary>
    /// The module tree jobs through the service that ServiceFactory hands out; each test keeps
    /// to its own root, as the rows live in the process's store.
    /// </summary>
    public class ModuleTreeServiceTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own service
        /// object, but the rows it writes still land in the store shared by the process.
        /// </summary>
        private readonly IModuleTreeService _service = ServiceFactory.GetService<IModuleTreeService>();

        /// <summary>
        /// Code and Level come from the dotted path: "qf.a.b" gives Code "b", Level 3, and Name
        /// "qf.a.b"; Tag stays null when no tag is passed.
        /// </summary>
        private static ModuleTree Node(string fullCode, string tag = null)
        {
            return new ModuleTree
            {
                FullCode = fullCode,
                Code = fullCode.Split('.').Last(),
                Name = fullCode,
                Level = fullCode.Split('.').Length,
                Tag = tag
            };
        }

        /// <summary>
        /// Reduces the results to their paths so one array comparison checks both which nodes came
        /// back and their order.
        /// </summary>
        private static string[] Codes(IEnumerable<ModuleTree> nodes)
        {
            return nodes.Select(node => node.FullCode).ToArray();
        }

        [Fact]
        public void InsertMouduleTreeStoresActiveNodesUnderTheNearestStoredAncestor()
        {
            // "ins.a" is never inserted, so "ins.a.b" is expected to hang under "ins" itself; the
            // root gets PID 0, and the untagged node is expected to read back as ",all,".
            _service.InsertMouduleTree(new[] { Node("ins", "x"), Node("ins.a.b") });

            var nodes = _service.QueryModulTree("ins", "all");
            Assert.Equal(new[] { "ins", "ins.a.b" }, Codes(nodes));
            Assert.Equal(0, nodes[0].PID);
            Assert.Equal(nodes[0].ID, nodes[1].PID);
            Assert.Equal(new[] { ",x,", ",all," }, nodes.Select(node => node.Tag));
            Assert.All(nodes, node => Assert.Equal(0, node.Status));
        }

        [Fact]
        public void InsertMouduleTreeUpdatesAStoredNodeAndMakesItActive()
        {
            _service.InsertMouduleTree(new[] { Node("upd", "x") });
            var stored = _service.QueryModulTree("upd", "all").Single();
            stored.Status = 1;
            _service.UpdateEntity(stored);

            // The same FullCode is inserted again while the stored node has Status 1; it is
            // expected to keep its ID and take the new tag, and since it is found again, the
            // stored node is active once more.
            _service.InsertMouduleTree(new[] { Node("upd", "y") });

            var node = _service.QueryModulTree("upd", "all").Single();
            Assert.Equal(stored.ID, node.ID);
            Assert.Equal(",y,", node.Tag);
        }

        [Fact]
        public void IsExistByFullCodeTellsWhetherANodeIsStored()
        {
            _service.InsertMouduleTree(new[] { Node("exist") });

            Assert.True(_service.IsExistByFullCode("exist"));
            // Only an exact stored path counts; a path under a stored node that was never inserted
            // gives false.
            Assert.False(_service.IsExistByFullCode("exist.none"));
        }

        [Fact]
        public void QueryModuleTreeByFilterKeepsToTheLevelsTheFilterAndTheTag()
        {
            var system = Node("qf.c", "x");
            system.IsSystem = true;
            _service.InsertMouduleTree(new[] { Node("qf", "x"), Node("qf.a", "x"), Node("qf.a.b", "x"), system, Node("qf.d", "y") });

            // From "qf", level 1 keeps "qf" and "qf.a" and drops "qf.a.b", two levels below; the
            // IsSystem filter drops "qf.c", and tag "x" drops "qf.d", tagged "y".
            var nodes = _service.QueryModuleTreeByFilter("qf", 1, Filter.Equal("IsSystem", false), "x");

            Assert.Equal(new[] { "qf", "qf.a" }, Codes(nodes));
        }

        [Fact]
        public void QueryModuleTreeFromRootGivesTheTopLevels()
        {
            _service.InsertMouduleTree(new[] { Node("fromroot", "x"), Node("fromroot.a", "x"), Node("fromroot.a.b", "x") });

            // Level 2 keeps the nodes whose Level is 1 or 2, so "fromroot.a.b" at Level 3 is left
            // out; the Like filter keeps other tests' rows out of the result.
            var nodes = _service.QueryModuleTreeFromRoot(2, Filter.Like("FullCode", "fromroot", MatchMode.Contains), "x");

            Assert.Equal(new[] { "fromroot", "fromroot.a" }, Codes(nodes));
        }

        [Fact]
        public void QueryModulTreeGivesTheWholeSubtree()
        {
            _service.InsertMouduleTree(new[] { Node("sub"), Node("sub.a"), Node("sub.a.b"), Node("subway") });

            // "subway" starts with "sub" but not with "sub.", so it is not expected in the
            // subtree; a null tag matches every node.
            Assert.Equal(new[] { "sub", "sub.a", "sub.a.b" }, Codes(_service.QueryModulTree("sub", null)));
        }

        [Fact]
        public void QueryModuleByPidGivesTheChildren()
        {
            _service.InsertMouduleTree(new[] { Node("pid"), Node("pid.a"), Node("pid.b", "x"), Node("pid.c", "y"), Node("pid.a.b") });
            var parent = _service.QueryModulTree("pid", "all").First();

            // Only direct children of "pid" come back: "pid.a" (untagged, so read as "all") and
            // "pid.b" (tagged "x"), not "pid.c" (tagged "y") or the grandchild "pid.a.b".
            Assert.Equal(new[] { "pid.a", "pid.b" }, Codes(_service.QueryModuleByPid(parent.ID, "x")));
        }

        [Fact]
        public void TreeServiceCallsTagNodesAndAnswerWithAllTags()
        {
            var node = Node("gen", "x");
            node.Status = 0;
            _service.InsertEntity(node);
            var child = Node("gen.a", ",y");
            child.Status = 0;
            child.PID = node.ID;
            // The child still has ID 0 here, so SaveChanges is expected to insert it; the later
            // UpdateEntity then finds it by the ID it was given.
            _service.SaveChanges(child);
            child.Tag = "z,";
            _service.UpdateEntity(child);

            // Both ",y" and then "z," are expected to come back edged on both sides, and the
            // stored tag is the one set last.
            Assert.Equal(new[] { ",x,", ",z," }, _service.QueryNode("gen").Select(n => n.Tag));
            Assert.Equal(new[] { "gen.a" }, Codes(_service.QueryNodeByPid(node.ID)));
            // Level 0 below "gen" keeps just "gen" itself.
            Assert.Equal(new[] { "gen" }, Codes(_service.QueryNodeByFilter("gen", 0, null)));
            Assert.Equal(new[] { "gen" }, Codes(_service.QueryFromRoot(1, Filter.Equal("FullCode", "gen"))));
            var criteria = new Criteria().SetFilter(Filter.Like("FullCode", "gen", MatchMode.Contains));
            Assert.Equal(new[] { "gen", "gen.a" }, Codes(_service.GetEntityList(criteria)));
            Assert.Equal(2, _service.GetEntityListCount(criteria));
        }

        [Theory]
        [InlineData("x", "tg tg.x")]
        [InlineData("x,y", "tg tg.x tg.y")]
        [InlineData("all", "tg tg.x tg.y tg.z")]
        [InlineData("y,all", "tg tg.x tg.y tg.z")]
        [InlineData(null, "tg tg.x tg.y tg.z")]
        public void TagMatchesNodesHoldingItAndNodesTaggedAll(string tag, string expected)
        {
            // Tag "x" matches "tg" (untagged, so read as "all") and "tg.x"; "x,y" matches a node
            // holding either tag; "all", a list that holds "all", or null matches every node.
            _service.InsertMouduleTree(new[] { Node("tg"), Node("tg.x", "x"), Node("tg.y", "y"), Node("tg.z", "z") });

            Assert.Equal(expected.Split(' '), Codes(_service.QueryModulTree("tg", tag)));
        }

        [Fact]
        public void InactiveNodesAreHiddenFromTheQueriesOnStatus()
        {
            _service.InsertMouduleTree(new[] { Node("off"), Node("off.a") });
            var node = _service.QueryModulTree("off.a", "all").Single();
            node.Status = 1;
            // Status 1 marks "off.a" inactive; the assertions below expect it to be gone from
            // every query that takes a tag, and from the count of the entity list.
            _service.UpdateEntity(node);

            Assert.Equal(new[] { "off" }, Codes(_service.QueryModulTree("off", "all")));
            Assert.Equal(new[] { "off" }, Codes(_service.QueryModuleTreeByFilter("off", -1, null, "all")));
            Assert.Equal(new[] { "off" }, Codes(_service.QueryModuleTreeFromRoot(-1, Filter.Like("FullCode", "off", MatchMode.Contains), "all")));
            Assert.Equal(1, _service.GetEntityListCount(new Criteria().SetFilter(Filter.Like("FullCode", "off", MatchMode.Contains))));
        }
    }
}
