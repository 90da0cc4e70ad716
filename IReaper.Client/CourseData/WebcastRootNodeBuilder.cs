/*
 * Builds the four root nodes of the course outline, keyed "All", "Completed", "New" and "Last".
 * Each gets seven category children and the course vector of its matching course list. Each static
 * getter reuses the node stored under its key in the CourseOutlineViewAllData dictionary, or makes
 * a new one. It then fills that node through the single builder instance made by the static
 * constructor. Only the "All" getter also keeps its vector in a static field, exposed as
 * AllVector.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Lucene.Net.Analysis;
using Lucene.Net.Search;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.QueryParsers;

namespace IReaper.CourseData
{
    class WebcastRootNodeBuilder
    {
        /// <summary>
        /// Node most recently passed to CreateSubNodes; it is overwritten on every call through the
        /// shared builder instance.
        /// </summary>
        TreeNode rootNode;
        static WebcastRootNodeBuilder builder;
        static CourseCategoryVector allVector;
        private WebcastRootNodeBuilder()
        {
        }
        void CreateSubNodes(TreeNode Node)
        {
            if (Node == null) return;
            rootNode = Node;
            Node.ImageKey = "Webcast";
            Node.SelectedImageKey = "Webcast";
            // Existing children are cleared at once on the calling thread, while their
            // replacements may be added later through BeginInvoke below.
            Node.Nodes.Clear();

            TreeNode techNode=new TreeNode(Properties.Resources.Technology);
            TreeNode seriesNode=new TreeNode(Properties.Resources.Series);
            TreeNode productNode=new TreeNode(Properties.Resources.Product);
            TreeNode teacherNode=new TreeNode(Properties.Resources.Speaker);   
            TreeNode levelNode=new TreeNode(Properties.Resources.Level);
            TreeNode rateNode=new TreeNode(Properties.Resources.Rate);
            TreeNode timeNode=new TreeNode(Properties.Resources.Time);

            // Each child's Name and image key equal the category enum's name, so a child can be
            // found by key, for example Nodes["Technology"]; the rate node uses the name Rating.
            techNode.Name=CourseAttributeTypeEnum.Technology.ToString();
            techNode.ImageKey=techNode.SelectedImageKey=CourseAttributeTypeEnum.Technology.ToString();
            seriesNode.Name=CourseAttributeTypeEnum.Series.ToString ();
            seriesNode.ImageKey=seriesNode.SelectedImageKey=CourseAttributeTypeEnum.Series.ToString();
            productNode.Name=CourseAttributeTypeEnum.Product .ToString();
            productNode.ImageKey=productNode.SelectedImageKey=CourseAttributeTypeEnum.Product.ToString ();
            teacherNode.Name =CourseAttributeTypeEnum.Speaker.ToString();
            teacherNode.ImageKey=teacherNode.SelectedImageKey=CourseAttributeTypeEnum.Speaker.ToString ();
            levelNode.Name =CourseAttributeTypeEnum.Level.ToString();
            levelNode.ImageKey=levelNode.SelectedImageKey=CourseAttributeTypeEnum.Level.ToString ();
            timeNode.Name =CourseAttributeTypeEnum.Time.ToString();
            timeNode.ImageKey=timeNode.SelectedImageKey=CourseAttributeTypeEnum.Time.ToString ();
            rateNode.Name =CourseAttributeTypeEnum.Rating.ToString();
            rateNode.ImageKey=rateNode.SelectedImageKey=CourseAttributeTypeEnum.Rating.ToString();
            

            // A node with no TreeView is not yet shown and gets its children directly. Once it is
            // shown, the add is queued onto the control's thread with BeginInvoke and runs after
            // this method returns, so callers cannot rely on the children being present yet.
            if (rootNode.TreeView != null)
            {
                rootNode.TreeView.BeginInvoke(new System.Threading.ThreadStart (delegate()
                    { 
                        Node.Nodes.AddRange(new TreeNode[]{techNode,seriesNode,productNode,teacherNode,levelNode,rateNode,timeNode});
                    }));                
            }
            else
            {
                rootNode.Nodes.AddRange(new TreeNode[]{techNode,seriesNode,productNode,teacherNode,levelNode,rateNode,timeNode});
            }
            
        }
        /// <summary>
        /// Creates the one instance that BuildSubNodes uses for every call.
        /// </summary>
        static WebcastRootNodeBuilder()
        {
            builder = new WebcastRootNodeBuilder();
        }
        internal static  void BuildSubNodes(TreeNode Node)
        {
            builder.CreateSubNodes(Node);
        }

        /// <summary>
        /// Null until GetAllDataNode has run, and also null if GetCoursVector returns something
        /// other than a CourseCategoryVector, because the cast uses as.
        /// </summary>
        public static CourseCategoryVector AllVector
        {
            get { return WebcastRootNodeBuilder.allVector; }
        }
        public static TreeNode GetAllDataNode()
        {
            // The dictionary indexer throws if the "All" key is absent. A stored node of another
            // type becomes null under as and is replaced by a new node, which this method does not
            // write back to the dictionary.
            WebcastCourseTreeNode<Course>Node=((Dictionary<string, TreeNode>)IReaper.Core.CoreData
                [CoreDataType.CourseOutlineViewAllData])["All"] as WebcastCourseTreeNode<Course>;
            if (Node == null) Node = new WebcastCourseTreeNode<Course>();
            WebcastRootNodeBuilder.BuildSubNodes(Node);
            // This name matches the key that CourseViewToolStrip reads when its filter is at index
            // 2.
            Node.Name="All";            
            Node.Tag = Properties.Resources.AllCourse;
            allVector = CourseVectorBase.GetCoursVector(CourseDataManager.AllCourses) as CourseCategoryVector;
            Node.SetVector (allVector);
            return Node;
        }

        public static TreeNode GetCompletedDataNode()
        {

            // Same lookup as GetAllDataNode under the "Completed" key; the vector here is built
            // from CompletedCourses and is not kept in a static field.
            WebcastCourseTreeNode<Course> Node = ((Dictionary<string, TreeNode>)IReaper.Core.CoreData
            [CoreDataType.CourseOutlineViewAllData])["Completed"] as WebcastCourseTreeNode<Course>;
            if (Node == null) Node = new WebcastCourseTreeNode<Course>();
            WebcastRootNodeBuilder.BuildSubNodes(Node);
            Node.Name="Completed";            
            Node.Tag = Properties.Resources.Completed;
            Node.SetVector (CourseVectorBase.GetCoursVector(CourseDataManager.CompletedCourses));                                    
            return Node;
        }
        public static TreeNode GetNewDataNode()
        {
            WebcastCourseTreeNode<Course> Node = ((Dictionary<string, TreeNode>)IReaper.Core.CoreData
            [CoreDataType.CourseOutlineViewAllData])["New"] as WebcastCourseTreeNode<Course>;
            if (Node == null) Node = new WebcastCourseTreeNode<Course>();
            WebcastRootNodeBuilder.BuildSubNodes(Node);
            Node.Name="New";            
            Node.Tag = Properties.Resources.New;
            Node.SetVector (CourseVectorBase.GetCoursVector(CourseDataManager.NewCourses));                        
            return Node;            
        }
        public static TreeNode GetLatestDataNode()
        {
            // The "Last" key, chosen by the toolstrip filter at index 0, is filled from
            // LatestCourses.
            WebcastCourseTreeNode<Course> Node = ((Dictionary<string, TreeNode>)IReaper.Core.CoreData
            [CoreDataType.CourseOutlineViewAllData])["Last"] as WebcastCourseTreeNode<Course>;
            if (Node == null) Node = new WebcastCourseTreeNode<Course>();
            
            WebcastRootNodeBuilder.BuildSubNodes(Node);
            Node.Name="Last";            
            Node.Tag = Properties.Resources.Lastest;
            Node.SetVector (CourseVectorBase.GetCoursVector(CourseDataManager.LatestCourses));                                    
            return Node;                        
        }
    }
}
