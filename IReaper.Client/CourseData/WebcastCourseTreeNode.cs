using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace IReaper.CourseData
{
    /// <summary>
    /// A node of the outline that lists the courses (T) of its vector. Its Tag is the title it
    /// shows; under each category child (named by CourseAttributeTypeEnum, made by
    /// WebcastRootNodeBuilder) it gets one node per value of that attribute.
    /// </summary>
    public class WebcastCourseTreeNode<T> : TreeNode
    {
        private CourseVectorBase vector;

        public CourseVectorBase Vector
        {
            get { return vector; }
        }

        public void SetVector(CourseVectorBase Vector)
        {
            vector = Vector;
            if (this.TreeView != null)
            {
                // In a tree the category children may still wait on its thread (CreateSubNodes
                // adds them through BeginInvoke), so the values are queued after them.
                this.TreeView.BeginInvoke(new ThreadStart(AddValueNodes));
            }
            else
            {
                AddValueNodes();
            }
        }

        private void AddValueNodes()
        {
            if (Tag != null) Text = Tag.ToString();
            CourseCategoryVector categories = vector as CourseCategoryVector;
            if (categories == null) return;
            foreach (CourseAttributeTypeEnum type in Enum.GetValues(typeof(CourseAttributeTypeEnum)))
            {
                TreeNode categoryNode = Nodes[type.ToString()];
                if (categoryNode == null) continue;
                List<TreeNode> valueNodes = new List<TreeNode>();
                foreach (KeyValuePair<string, CourseCollection> value in categories[type])
                {
                    WebcastCourseTreeNode<T> node = new WebcastCourseTreeNode<T>();
                    node.Name = value.Key;
                    node.Tag = value.Key;
                    node.ImageKey = node.SelectedImageKey = type.ToString();
                    node.SetVector(new CourseVectorBase(value.Value));
                    valueNodes.Add(node);
                }
                categoryNode.Nodes.Clear();
                categoryNode.Nodes.AddRange(valueNodes.ToArray());
            }
        }
    }
}
