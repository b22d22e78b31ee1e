/*
 * Extension methods on Database that log a member on, reload a member with their permissions, and
 * fetch one page of rows through a stored procedure. MemberLogOn calls IsValid first and then
 * repeats the same user and password filter to load the rows. MemberLogOn and MemberFlush build a
 * Member the same way: user and role fields from the first row, then one Permission per row in
 * ObjectOrderBy order. Pager passes the IData and IPager values to Proc_Sys_Paging and writes the
 * returned page count back into the pager.
 */
using System;
using System.Data;
namespace Telnolor.Library.Data.Extends {
    public static class DataExtends {
        /// <summary>
        /// 成员登陆
        /// </summary>
        public static Member MemberLogOn(this Database db, string memberName, string passWord) {
            // Checking first means the Rows[0] reads below run only when at least one matching row
            // exists; otherwise the method returns null.
            if (IsValid(db, memberName, passWord)) {
                //先取出权限
                var p = new ODBParameterCollection();
                string sql =
                    "SELECT * FROM RBAC_VIEW WHERE UserName=@UserName AND UserPassWord=@UserPassWord ORDER BY ObjectOrderBy";
                p.Add("@UserName", memberName);
                p.Add("@UserPassWord", passWord);
                System.Data.DataTable dt = db.ExecuteDataTable(sql, p);
                Member res = new Member();
                res.Name = memberName;
                // Each row carries the same user and role columns, so the first row is enough to
                // fill them.
                res.RoleName = dt.Rows[0]["RoleName"].ToString();
                res.RolePKey = dt.Rows[0]["RolePKey"].ToString();
                res.PKey = dt.Rows[0]["UserPKey"].ToString();
                foreach (System.Data.DataRow v in dt.Rows) {
                    Permission permission = new Permission();
                    permission.PKey = v["PKey"].ToString();
                    permission.Url = v["ObjectUrl"].ToString();
                    permission.ParentPKey = v["ParentKey"].ToString();
                    permission.Name = v["ObjectName"].ToString();
                    permission.IconIndex = v["ObjectIcon"].ToString();
                    res.Pers.Add(permission);
                }
                return res;
            }
            return null;
        }
        /// <summary>
        /// 是否有效登录
        /// </summary>
        public static bool IsValid(this Database db, string memberName, string passWord) {
            var p = new ODBParameterCollection();
            string sql =
                "SELECT Count(*) FROM RBAC_VIEW WHERE UserName=@UserName AND UserPassWord=@UserPassWord";
            p.Add("@UserName", memberName);
            p.Add("@UserPassWord", passWord);
            // Any count above zero counts as a valid log-on, so duplicate matching rows still
            // pass.
            return Convert.ToInt32(db.ExecuteScalar(sql, p)) > 0;
        }
        /// <summary>
        /// 刷新成员
        /// </summary>
        public static Member MemberFlush(this Database db, string memberName) {
            var p = new ODBParameterCollection();
            string sql =
                "SELECT * FROM RBAC_VIEW WHERE UserName=@UserName ORDER BY ObjectOrderBy";
            p.Add("@UserName", memberName);
            // Unlike MemberLogOn there is no IsValid check, so the name must match at least one
            // row or the Rows[0] read throws.
            System.Data.DataTable dt = db.ExecuteDataTable(sql, p);
            Member res = new Member();
            res.Name = memberName;
            res.RoleName = dt.Rows[0]["RoleName"].ToString();
            res.RolePKey = dt.Rows[0]["RolePKey"].ToString();
            res.PKey = dt.Rows[0]["UserPKey"].ToString();
            foreach (System.Data.DataRow v in dt.Rows) {
                Permission permission = new Permission();
                permission.PKey = v["PKey"].ToString();
                permission.Url = v["ObjectUrl"].ToString();
                permission.ParentPKey = v["ParentKey"].ToString();
                permission.Name = v["ObjectName"].ToString();
                permission.IconIndex = v["ObjectIcon"].ToString();
                res.Pers.Add(permission);
            }
            return res;
        }
        public static System.Data.DataTable Pager(this Database db, IData data, IPager pager) {
            //调用存储过程
            ODBParameterCollection parm = new ODBParameterCollection();
            // The pager's current PageCount is only the starting value of this output parameter;
            // the procedure sets the real one.
            ODBParameter pc = new ODBParameter("@Count", pager.PageCount, ParameterDirection.Output);
            parm.Add("@Table", data.Table);
            parm.Add("@Where", data.Where);
            parm.Add("@PageSize", pager.PageSize);
            parm.Add("@PageIndex", pager.PageIndex);
            parm.Add("@Orders", data.Order);
            parm.Add(pc);
            // No separator is added, so with Key "Id" the Field must begin with one, as in
            // ",Name", to give "Id,Name".
            parm.Add("@Fields", data.Key + data.Field);
            DataTable dt = db.ExecuteProcDataTable("Proc_Sys_Paging", parm);
            // The output value can only be read after the procedure has run, which is why this
            // comes after the call.
            pager.PageCount = (int)pc.Value;
            return dt;
        }
    }
}
