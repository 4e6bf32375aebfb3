/*
 * Loads tree rows from a JSON file into a DataTable on first request, links them into TreeNodes by
 * ParentID, and shows them under a synthetic Root node in TreeView1. On submit, the checked nodes'
 * text and values are gathered into a browser alert. GetTreeData can instead fill a DataTable from
 * a SQL table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Newtonsoft.Json;

namespace NestedChkBox
{
    public partial class TreeViewExample : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Building only on the first request leaves postbacks to restore the nodes and their
            // check states from view state.
            if (!IsPostBack)
            {
                DataTable dt = ConvertJsonToDataTable("");
                TreeView1.Nodes.Clear();

                TreeNode root = BuildTree(dt);
                if (root != null)
                {
                    TreeView1.Nodes.Add(root);
                }
            }
        }

        public static DataTable ConvertJsonToDataTable(string json)
        {
            // The path is relative to the application root, and the file is read on every call.
            string filePath = HttpContext.Current.Server.MapPath("~/App_Data/TreeView.json");
            json = File.ReadAllText(filePath);
            // Json.NET turns an array of objects into a DataTable with one column per property.
            return JsonConvert.DeserializeObject<DataTable>(json);
        }

        public DataTable GetTreeData()
        {
            string connectionString = "Data Source=dbserver.example;Initial Catalog=SampleDB; User ID=sa;Password=<password>";
            string query = "SELECT * FROM tblTreeView";

            using (SqlConnection con = new SqlConnection(connectionString))
            {
                // Fill opens and closes the connection itself when it is not already open.
                SqlDataAdapter sda = new SqlDataAdapter(query, con);
                DataTable dt = new DataTable();
                sda.Fill(dt);
                return dt;
            }
        }

        public TreeNode BuildTree(DataTable dt)
        {
            // Keyed by ID, so a duplicate ID overwrites the earlier node and only the last row's
            // node is kept.
            var nodeDictionary = new Dictionary<int, TreeNode>();

            // Create nodes
            foreach (DataRow row in dt.Rows)
            {
                int id = Convert.ToInt32(row["ID"]);
                string name = row["Name"].ToString();

                TreeNode node = new TreeNode(name, id.ToString());
                nodeDictionary[id] = node;
            }

            // Build tree relationships
            foreach (DataRow row in dt.Rows)
            {
                int parentId = Convert.ToInt32(row["ParentID"]);
                int nodeId = Convert.ToInt32(row["ID"]);

                // Rows with ParentID 0 or an unknown parent stay unattached and later become
                // children of Root.
                if (parentId != 0 && nodeDictionary.ContainsKey(parentId))
                {
                    TreeNode parentNode = nodeDictionary[parentId];
                    TreeNode childNode = nodeDictionary[nodeId];
                    parentNode.ChildNodes.Add(childNode);
                }
            }

            // Return root node
            TreeNode root = new TreeNode("Root", "-1");
            foreach (var node in nodeDictionary.Values)
            {
                // For rows (1,0), (2,1), (3,9): nodes 1 and 3 go under Root, and node 2 stays
                // under 1.
                if (node.Parent == null) // Root-level nodes
                {
                    root.ChildNodes.Add(node);
                }
            }

            return root;
        }

        protected void Submit(object sender, EventArgs e)
        {
            string output = "Selected nodes:\\n";
            foreach (TreeNode node in TreeView1.CheckedNodes)
            {
                // Encoding keeps quotes in names from ending the quoted alert text. The C# "\\n"
                // emits \n, which JavaScript reads as a line break.
                output += $"{HttpUtility.JavaScriptStringEncode(node.Text)} {HttpUtility.JavaScriptStringEncode(node.Value)}\\n";
            }
            ClientScript.RegisterStartupScript(this.GetType(), "alert", $"alert('{output}');", true);
        }
    }
}
