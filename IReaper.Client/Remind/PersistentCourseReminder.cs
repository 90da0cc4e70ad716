/*
 * CourseReminder subclass with component-container plumbing: each constructor creates a components
 * container through InitializeComponent, the container constructor also adds itself to the given
 * container, and Dispose releases the components before the base timer.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace IReaper.Remind
{
    class PersistentCourseReminder:CourseReminder
    {
        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        public PersistentCourseReminder():base()
        {
            // 该调用是设计器所必需的。
            InitializeComponent();
        }

        /// <summary>
        /// Implicitly calls the parameterless base constructor, like the default constructor.
        /// </summary>
        public PersistentCourseReminder(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        /// <remarks>windows form designer所必须的通用方法</remarks>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

            this.components = new System.ComponentModel.Container();//组件容器用于存放组件 

        }
        #endregion
    }
}
