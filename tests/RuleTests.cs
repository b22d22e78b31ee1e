/*
 * Exercises library pieces directly, without the web server. Only the Pager test touches a
 * database, using the "Platform" connection string from the MVC project's Web.config. The other
 * tests work on in-memory objects, the Mod.config file or plain strings.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using Telnolor.Library.Common;
using Telnolor.Library.Data;
using Telnolor.Library.Data.Extends;
using Telnolor.Library.MVC.Extends;
using Telnolor.Library.MVC.Models;
using Telnolor.Library.SystemExtends;
using Xunit;

namespace Telnolor.Library.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, part by part.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Climbs four directories up from the test binaries' folder to reach the MVC project,
        /// where the Mod.config and Web.config files are read.
        /// </summary>
        private static readonly string WebRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Telnolor.Library.MVC");

        [Fact]
        public void MemberFindsThePagesBlockAndName()
        {
            Member member = new Member();
            // Page 2's parent is 1, so GetBlock("2") gives the parent's name, "System", and
            // GetName("2") gives its own, "Users". Key "1" points to parent "0" and "9" matches
            // nothing; the test expects each of these to throw NullReferenceException.
            member.Pers.Add(new Permission { PKey = "1", ParentPKey = "0", Name = "System" });
            member.Pers.Add(new Permission { PKey = "2", ParentPKey = "1", Name = "Users" });
            Assert.Equal("System", member.GetBlock("2"));
            Assert.Equal("Users", member.GetName("2"));
            Assert.Throws<NullReferenceException>(() => member.GetBlock("1"));
            Assert.Throws<NullReferenceException>(() => member.GetBlock("9"));
            Assert.Throws<NullReferenceException>(() => member.GetName("9"));
        }

        [Fact]
        public void GetViewConfigReadsAPagesModelsOrGivesNull()
        {
            string path = Path.Combine(WebRoot, "Areas/Platform/Views/User/Mod.config");
            var model = Assert.Single(MVC.Configuration.ConfigurationManager.GetViewConfig(path, "List").Models);
            Assert.Equal("Users", model.Name);
            Assert.Equal("GridView", model.Type);
            Assert.Contains(model.Attributes, a => a.Name == "Key" && a.Value == "UserPKey");
            Assert.Null(MVC.Configuration.ConfigurationManager.GetViewConfig(path, "Edit"));
        }

        [Fact]
        public void RenderGridActionEncodesTheIdAndNeedsAnEqualsSign()
        {
            string link = HtmlHelperExtends.RenderGridAction(null, "a'b <c", "@editRow=Edit").ToString();
            // The quote comes out as \' or \u0027, by the runtime's encoder.
            Assert.Matches(@"^<a href=""javaScript:editRow\('a%5C(%27|u0027)b%20%5Cu003cc'\);"">Edit</a>$", link);
            // An argument without '=' throws IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => HtmlHelperExtends.RenderGridAction(null, "1", "@editRow"));
        }

        [Fact]
        public void AttributeReflecterMatchesAnyCaseAndConvertsText()
        {
            GridView grid = new GridView();
            // Property names match regardless of case, and the text "5" is converted to the int
            // property's type.
            AttributeReflecter.SetPropertyValue(grid, "pagesize", "5");
            AttributeReflecter.SetPropertyValue(grid, "TABLE", "Sys_User");
            Assert.Equal(5, grid.PageSize);
            Assert.Equal("Sys_User", grid.Table);
        }

        [Fact]
        public void PagerReadsAPageAndCountsThePages()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(WebRoot, "Web.config") };
            var config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            Database db = new Database(config.ConnectionStrings.ConnectionStrings["Platform"].ConnectionString);
            // Field starts with a comma, as GridView expects. With PageSize 1 and PageIndex 2, the
            // page holds the second row by UserPKey ("guest"). Two rows at one per page give
            // PageCount 2. Filtering on RolePKey = 1 leaves only "admin", so PageCount drops to 1.
            GridView grid = new GridView { Table = "Sys_User", Key = "UserPKey", Field = ",UserName", Order = "UserPKey", PageSize = 1, PageIndex = 2 };
            DataTable page = DataExtends.Pager(db, grid, grid);
            Assert.Equal(1, page.Rows.Count);
            Assert.Equal("guest", page.Rows[0]["UserName"]);
            Assert.Equal(2, grid.PageCount);
            grid.Where = "RolePKey = 1";
            grid.PageIndex = 1;
            Assert.Equal("admin", DataExtends.Pager(db, grid, grid).Rows[0]["UserName"]);
            Assert.Equal(1, grid.PageCount);
        }

        [Fact]
        public void ToJsonKeysByColumnAndWritesDBNullAsNull()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            // A table with columns but no rows serialises as an empty array.
            Assert.Equal("[]", table.ToJson());
            table.Rows.Add(1, "a");
            table.Rows.Add(2, DBNull.Value);
            // Ints are written unquoted, strings quoted, and DBNull becomes JSON null; keys follow
            // the column names.
            Assert.Equal("[{\"Id\":1,\"Name\":\"a\"},{\"Id\":2,\"Name\":null}]", table.ToJson());
        }

        [Fact]
        public void MD5EncryptHashesAndContrasts()
        {
            // The digest is uppercase hexadecimal, 32 characters long.
            Assert.Equal("21232F297A57A5A743894A0E4A801FC3", MD5Encrypt.Encrypt("admin"));
            Assert.True(MD5Encrypt.Contrast("21232F297A57A5A743894A0E4A801FC3", "admin"));
            // Contrast compares the stored digest with the digest of the plain text, so the
            // input's letter case matters.
            Assert.False(MD5Encrypt.Contrast("21232F297A57A5A743894A0E4A801FC3", "Admin"));
        }
    }
}
