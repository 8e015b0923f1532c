/*
 * Writes one level of a parameter form as HTML table rows to a TextWriter by walking the XML nodes
 * in formChilds. Inputs are kept in a PropertyTable keyed by name, and the typed properties read
 * and write it. Each child node gets its own TR, and the element name picks the layout: row,
 * rectangle, columns, label, action, or anything else as a variable or attribute control.
 * Rectangles and column sets recurse through a fresh ParameterFormLevel that receives the nested
 * child nodes, a longer FormCaption and the same shared collections. Counters combined with
 * FormCaption build control names that stay distinct within a level. Labels with blank text are
 * tagged and collected in the shared emptyLabels list.
 */
namespace Artech.TemplateEngine
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Collections;
    using Artech.Template.Base;
    using Artech.Helper;
    using Artech.Genexus.Common;
    using Artech.Architecture.Common.Objects;
    using PuntoExe.Patterns.PXTools.Helper;
    using PuntoExe.Patterns.PXParameterRequest.Helpers;

    /// <summary>
    /// Template whose four metadata strings are static and so shared by every instance, while the
    /// render inputs live in the per-instance m_Properties table.
    /// </summary>
    [Serializable]
    public class ParameterFormLevel : Template, ITemplateInterface, ITemplateInfoInterface
    {
        protected Template m_SecurityBlock;
        /// <summary>
        /// Holds the nested level for rectangles and columns. It is replaced by a new instance on
        /// each CompileParameterFormLevel call, so it only refers to the most recently rendered
        /// nested level.
        /// </summary>
        protected Template m_ParameterFormLevel;
        /// <summary>
        /// Each instance starts with its own table in which every input key is declared and
        /// FormCaption is set to "".
        /// </summary>
        protected PropertyTable m_Properties = CreatePropertiesTable();
        private static string myDirectoryName = @"P:\Patterns\PuntoExe\5.0\for XTilo\DktCompiler\PXParameterRequest\";
        public static string myLanguageString = @"C#";
        public static string myDescription = @"Grid Template";
        public static string myTargetLanguage = "GX";

        public ParameterFormLevel()
        {
        }

        /// <summary>
        /// Although this is an instance property, it reads and writes a static field, so setting it
        /// on any instance changes the value seen by every instance.
        /// </summary>
        public virtual string DirectoryName { 
            get {
                return ParameterFormLevel.myDirectoryName;
            }
            set {
                ParameterFormLevel.myDirectoryName = value;
            }
        }

        /// <summary>
        /// Like DirectoryName, this is backed by a static field that all instances share.
        /// </summary>
        public virtual string LanguageString { 
            get {
                return ParameterFormLevel.myLanguageString;
            }
            set {
                ParameterFormLevel.myLanguageString = value;
            }
        }
        /// <summary>
        /// Also backed by a shared static field, so a change affects all instances.
        /// </summary>
        public virtual string Description { 
            get {
                return ParameterFormLevel.myDescription;
            }
            set {
                ParameterFormLevel.myDescription = value;
            }
        }
        /// <summary>
        /// Backed by a shared static field, like the other metadata properties.
        /// </summary>
        public virtual string TargetLanguage { 
            get {
                return ParameterFormLevel.myTargetLanguage;
            }
            set {
                ParameterFormLevel.myTargetLanguage = value;
            }
        }
        #region Input Properties and Fields
        //Property bag
        public virtual PropertyTable PropertiesObject { 
            // Replacing the table redirects every typed property below, because each one indexes
            // m_Properties by key on every access.
            get {return this.m_Properties;} 
            set {this.m_Properties = value;} 
        }
        [System.ComponentModel.Description("")] 
        public virtual XmlNode node { 
            // The form-level node. RenderCode passes it to each cell-class, label-class and
            // control helper, and hands the same node to nested levels. The value is cast on read,
            // so a value of another type stored under this key fails at the cast.
            get { return (XmlNode)this.m_Properties["node"]; } 
            set { this.m_Properties["node"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual XmlNodeList formChilds { 
            // The nodes that RenderCode iterates. For a nested level these are the ChildNodes of
            // one rectangle or one column.
            get { return (XmlNodeList)this.m_Properties["formChilds"]; } 
            set { this.m_Properties["formChilds"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual ObjectVariables vars { 
            // RenderCode does not read this. It only forwards it to nested levels.
            get { return (ObjectVariables)this.m_Properties["vars"]; } 
            set { this.m_Properties["vars"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual string FormCaption { 
            // Prefix for generated control names. Nested levels receive it extended with "Rec" or
            // "Col" plus a counter, so names stay distinct across the tree.
            get { return (string)this.m_Properties["FormCaption"]; } 
            set { this.m_Properties["FormCaption"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual ArrayList emptyLabels { 
            // RenderCode calls Add on this list whenever a label's description is blank, so it
            // must be set before rendering such a form. Nested levels receive the same list
            // object, so entries from the whole tree end up in one list.
            get { return (ArrayList)this.m_Properties["emptyLabels"]; } 
            set { this.m_Properties["emptyLabels"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual ImageActions formImageActions { 
            // Looked up by the node's name for actions whose controlType is "Image". ToHtml is
            // called directly on the lookup result.
            get { return (ImageActions)this.m_Properties["formImageActions"]; } 
            set { this.m_Properties["formImageActions"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual ActionButtons formActionButtons { 
            // Looked up by node name for every action whose controlType is not exactly "Image".
            get { return (ActionButtons)this.m_Properties["formActionButtons"]; } 
            set { this.m_Properties["formActionButtons"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual PromptLists promptLists { 
            // HasPrompt decides whether a control is wrapped in an inner table, and ToHtml
            // supplies the HTML for the prompt cell next to it.
            get { return (PromptLists)this.m_Properties["promptLists"]; } 
            set { this.m_Properties["promptLists"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual FormState formState { 
            // Only forwarded to nested levels. RenderCode itself never reads it.
            get { return (FormState)this.m_Properties["formState"]; } 
            set { this.m_Properties["formState"] = value; } 
        }

        [System.ComponentModel.Description("")] 
        public virtual KBModel KBModel { 
            // Passed to ControlInfo together with each control node and the form node when
            // variable or attribute markup is written.
            get { return (KBModel)this.m_Properties["KBModel"]; } 
            set { this.m_Properties["KBModel"] = value; } 
        }

        public virtual void CreateEmptyPropertiesTable() {
            // Discards every input set so far. Afterwards FormCaption is "" again and all other
            // keys hold only what CreatePropertiesTable gives them.
            m_Properties = CreatePropertiesTable();
        }

        #endregion //Input Properties and fields

        void CompileSecurityBlock()
        {
            m_SecurityBlock = new SecurityBlock();
        }
      
        /// <summary>
        /// Creates a new nested level on each call, so no inputs carry over from the previous
        /// rectangle or column.
        /// </summary>
        void CompileParameterFormLevel()
        {
            m_ParameterFormLevel = new ParameterFormLevel();
        }

        /// <summary>
        /// Writes one TR per node in formChilds. The element name selects the branch, and the
        /// colspan from ColumnsDependant sizes the cells. Text blocks, cell classes and control
        /// markup come from the Global, PXTForm and ControlInfo helpers. Rectangle and column
        /// branches call Render on a nested ParameterFormLevel between their opening and closing
        /// table markup. The method reads node, formChilds, FormCaption, emptyLabels, the two
        /// action collections, promptLists and KBModel, so these must be set first.
        /// </summary>
        public virtual void RenderCode(TextWriter writer)
        {
            // Numbers generated names of the form "LabelText" + FormCaption + col. It only
            // advances when such a name is built. For example, with FormCaption "F" the first
            // unnamed label is "LabelTextF1" and the next is "LabelTextF2".
            int col = 1;
            // Counts columns over every "columns" element at this level and is never reset. Two
            // columns elements with two columns each give nested captions ending "Col1" to "Col4".
            int row = 1;
            // Numbers rectangles at this level, so their nested captions end "Rec1", "Rec2" and so
            // on.
            int recId = 1;
            XmlNode formNode = this.node;
            // Built from the form node and all siblings. It gives each child's colspan and tells
            // whether a row's children line up with a shared column grid.
            ColumnsDependant colDep = new ColumnsDependant( formNode, this.formChilds);
            foreach (XmlNode formChild in this.formChilds) 
            {
                string _colSpan = "";
                string _TitleText = "";
                string _TextClass = "";
                // A span of 1 or less adds no attribute. A span of 3 gives ` colspan="3"`, which
                // is written into the first cell this child opens.
                int cols = colDep.TabularDataColSpan( formChild);
                if( cols > 1 )
                    _colSpan = " colspan=\"" + cols + "\"";
                Write(writer, "\t\t\t\t");
                // Every child, whatever its branch, is wrapped in a TR that is closed at the end
                // of the loop body.
                Write(writer, "<TR>\r\n");
                if( formChild.Name.Equals( "row" )) 
                {
                    // A column-dependant row writes its children as cells directly in this TR.
                    // Otherwise they go into an inner table inside a single spanning cell.
                    bool coldependant = colDep.IsColumnDependant( formChild);
                    // A row with a description gets a category cell before its controls.
                    if (Global.NodeDescription( formChild) != string.Empty) 
                    {
                        // The default name repeats the caption around "CategoryText". FormCaption
                        // "P" with col 1 gives "PCategoryTextP1". A row whose name is anything
                        // other than "<default>" uses its own text block name instead.
                        string _Name = this.FormCaption + "CategoryText" + this.FormCaption + col;
                        if( Global.NodeName( formChild) != "<default>" )
                            _Name = Global.TextBlockName( formChild);
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, "<TD ");
                        Write(writer, _colSpan);
                        Write(writer, " ");
                        Write(writer, "class=\"");
                        Write(writer, Global.CategoryCellClass( formChild, this.node));
                        Write(writer, "\">\r\n\t\t\t\t\t\t");
                        Write(writer, PXTForm.TextBlock( _Name, Global.NodeDescription( formChild), GlobalParameterRequestConfig.Config.Theme( "DataCategoryText")));
                        Write(writer, "\r\n\t\t\t\t\t");
                        Write(writer, "</TD>\r\n");
                        // When the row also has children, the category is ended on its own line
                        // and a new TR is started, so the category sits above the controls.
                        if (formChild.ChildNodes.Count > 0) {
                            Write(writer, "\t\t\t\t");
                            Write(writer, "</TR>\r\n\t\t\t\t<TR>\r\n");
                        }
                        // The counter advances for every described row, even when the row's own
                        // name was used.
                        col++;
                    }
                    // The first child's label goes into a leading label cell. The loop below skips
                    // output for a first child that is a plain label, since its text has already
                    // been written here.
                    if (formChild.ChildNodes.Count > 0) 
                    {
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, "<TD class=\"");
                        Write(writer, Global.LabelCellClass( formChild.FirstChild, this.node));
                        Write(writer, "\">\r\n");
                        if (Global.NodeDescription( formChild.FirstChild) != string.Empty) 
                        {
                            _TitleText = "";
                            _TextClass = "";
                            // Only an unnamed first label gets a generated name, which also uses a
                            // number. Any other first child uses its own text block name and a
                            // class taken from the form node alone.
                            if (formChild.FirstChild.Name == "label" && Global.NodeName( formChild.FirstChild) == string.Empty) 
                            {
                                _TitleText = "LabelText" + this.FormCaption + col;
                                _TextClass = Global.LabelClass( formChild.FirstChild, this.node);
                                col++;
                            }
                            else 
                            {
                                _TitleText = Global.TextBlockName( formChild.FirstChild);
                                _TextClass = Global.LabelClass( this.node);
                            }
                            // This sits inside the non-empty description check, so it only catches
                            // descriptions made of whitespace. The generated or own name is stored
                            // as an internalName attribute, and the node is added to emptyLabels.
                            if (formChild.FirstChild.Name == "label" && Global.NodeDescription( formChild.FirstChild).Trim() == string.Empty) 
                            {
                                XmlAttribute myAttribute = formChild.FirstChild.OwnerDocument.CreateAttribute( "internalName");
                                formChild.FirstChild.Attributes.Append( myAttribute);
                                myAttribute.Value = _TitleText;
                                emptyLabels.Add( formChild.FirstChild);
                            }
                            Write(writer, "\t\t\t\t\t\t");
                            Write(writer, PXTForm.TextBlock( _TitleText, Global.NodeDescription( formChild.FirstChild), _TextClass));
                            Write(writer, "\r\n");
                        }
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, "</TD>\r\n");
                        // One column is taken by the leading label cell, so the spanning cell gets
                        // cols - 1. For example, cols 4 gives colspan="3", while cols 2 drops to 1
                        // and writes no colspan.
                        if(!( coldependant )) 
                        {
                            cols = cols - 1;
                            if( cols > 1 )
                                _colSpan = " colspan=\"" + cols + "\"";
                            else
                                _colSpan = "";
                            Write(writer, "\t\t\t\t\t");
                            Write(writer, "<TD ");
                            Write(writer, _colSpan);
                            Write(writer, ">\r\n\t\t\t\t\t\t");
                            Write(writer, PXTForm.BeginTable( "", "", 0, 0, "", 0));
                            Write(writer, "\r\n\t\t\t\t\t\t\t");
                            Write(writer, "<TR>\r\n");
                        }
                        // Position within the row. The child at position 0 is the one whose label
                        // was written in the leading cell.
                        int i = 0;
                        foreach (XmlNode child in formChild) 
                        {
                            // This is false only for a first child that is a label with neither
                            // descriptionData nor nameData. That child gets no cell of its own.
                            // Every other child gets a cell opened here and closed after its
                            // content.
                            bool hasLabel = !( child.Name == "label" && (i == 0) && Global.AttributeValue( child, "descriptionData") == string.Empty) || Global.AttributeValue( child, "nameData") != string.Empty;
                            _colSpan = "";
                            cols = 1;
                            // Only column-dependant rows give each child its own span. Otherwise
                            // every child spans one cell and carries no colspan.
                            if (coldependant)
                                cols = colDep.ColumnsDependantUsed( child);
                            if (cols > 1) 
                                _colSpan = " colspan=\"" + cols + "\"";
                            if (hasLabel) 
                            {
                                // A later child that has a label opens a label cell without
                                // colspan, and its control cell with the colspan is opened after
                                // the label text. Other children open the attribute cell with the
                                // colspan straight away.
                                if (Global.HasLabel( child) && i != 0) 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t");
                                    Write(writer, "<TD class=\"");
                                    Write(writer, Global.LabelCellClass( child, this.node));
                                    Write(writer, "\">\r\n");
                                }
                                else 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t");
                                    Write(writer, "<TD ");
                                    Write(writer, _colSpan);
                                    Write(writer, " ");
                                    Write(writer, "class=\"");
                                    Write(writer, Global.AttributeCellClass( child, this.node));
                                    Write(writer, "\">\r\n");
                                }
                            }
                            if( child.Name == "label" ) 
                            {
                                bool Independent = false;
                                // Independent is decided by the label's own descriptionData and
                                // nameData, as hasLabel is.
                                if( Global.AttributeValue( child, "descriptionData") != string.Empty || Global.AttributeValue( child, "nameData") != string.Empty )
                                    Independent = true;
                                // The first label was already written in the leading label cell,
                                // so nothing is output for it here unless it carries data
                                // attributes.
                                if( i != 0 || Independent ) 
                                {
                                    // A later label writes its own text. An unnamed one gets a
                                    // generated name, and the label itself is passed as the second
                                    // class argument only when it is Independent.
                                    if( i != 0 ) 
                                    {
                                        _TitleText = "";
                                        if( Global.NodeName( child) == string.Empty ) 
                                        {
                                            _TitleText = "LabelText" + this.FormCaption + col;
                                            col++;
                                        }
                                        else
                                            _TitleText = Global.TextBlockName( child);
                                        _TextClass = Global.LabelClass( child, Independent ? child : null, this.node);
                                        Write(writer, "\t\t\t\t\t\t\t\t\t");
                                        Write(writer, PXTForm.TextBlock( _TitleText, Global.NodeDescription( child), _TextClass));
                                        Write(writer, "\r\n");
                                    }
                                    // An Independent label also writes its descriptionData as a
                                    // second text block. A later label first closes its label cell
                                    // and opens an attribute cell for it. A first label writes it
                                    // in the attribute cell already opened above. A later
                                    // Independent label without nameData uses two numbers in one
                                    // pass: with col 3 the label is "LabelTextF3" and the data is
                                    // "LabelTextF4".
                                    if( Independent ) {
                                        _TitleText = "";
                                        if( Global.AttributeValue( child, "nameData") == string.Empty ) 
                                        {
                                            _TitleText = "LabelText" + this.FormCaption + col;
                                            col++;
                                        }
                                        else
                                            _TitleText = Global.TextBlockName( child,  Global.LabelType.LabelData);
                                        _TextClass = Global.LabelDataClass( child, this.node);
                                        if( i != 0 ) {
                                            Write(writer, "\t\t\t\t\t\t\t\t");
                                            Write(writer, "</TD>\r\n\t\t\t\t\t\t\t\t<TD ");
                                            Write(writer, _colSpan);
                                            Write(writer, " ");
                                            Write(writer, "class=\"");
                                            Write(writer, Global.AttributeCellClass( child, this.node));
                                            Write(writer, "\"> \r\n");
                                        }
                                        Write(writer, "\t\t\t\t\t\t\t\t\t");
                                        Write(writer, Artech.Genexus.Common.Helpers.WebForm.TextBlock( _TitleText, Global.AttributeValue( child, "descriptionData"), _TextClass));
                                        Write(writer, "\r\n");
                                    }
                                }
                            }
                            else if( child.Name == "action" ) 
                            {
                                // The comparison with "Image" is case-sensitive. Any other
                                // controlType, including an empty one, is looked up among the
                                // action buttons.
                                if( Global.AttributeValue( child, "controlType").Equals( "Image" )) 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t\t");
                                    Write(writer, formImageActions.GetActionByName(Global.NodeName(child)).ToHtml());
                                    Write(writer, "\r\n");
                                }
                                else 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t\t");
                                    Write(writer, formActionButtons.GetActionByName(Global.NodeName(child)).ToHtml());
                                    Write(writer, "\r\n");
                                }
                            }
                            else 
                            {
                                // A later control with a description writes that text in the
                                // current cell, then closes it and opens the attribute cell with
                                // the colspan. Without a description, the control shares the cell
                                // opened above.
                                if( i != 0 ) {
                                    if (Global.NodeDescription( child) != string.Empty) 
                                    {
                                        _TitleText = Global.TextBlockName( child);
                                        Write(writer, "\t\t\t\t\t\t\t\t\t");
                                        Write(writer, PXTForm.TextBlock( _TitleText, Global.NodeDescription( child), Global.LabelClass( null, child, this.node)));
                                        Write(writer, "\r\n\t\t\t\t\t\t\t\t");
                                        Write(writer, "</TD>\r\n\t\t\t\t\t\t\t\t<TD ");
                                        Write(writer, _colSpan);
                                        Write(writer, " ");
                                        Write(writer, "class=\"");
                                        Write(writer, Global.AttributeCellClass( child, this.node));
                                        Write(writer, "\">\r\n");
                                    }
                                }
                                // When a prompt exists, the control and its prompt are placed side
                                // by side in a one-row inner table.
                                bool Prompt = promptLists.HasPrompt( child);
                                if(Prompt) 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t\t");
                                    Write(writer, PXTForm.BeginTable( "", "", 0, 0, "", 0));
                                    Write(writer, "\r\n\t\t\t\t\t\t\t\t\t\t");
                                    Write(writer, "<TR>\r\n\t\t\t\t\t\t\t\t\t\t\t<TD>\r\n");
                                }
                                // Only elements named "variable" use VariableInWebpanel. Every
                                // other element name reaching here is rendered as an attribute.
                                if( child.Name.Equals( "variable" ) ) 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t\t");
                                    Write(writer, ControlInfo.VariableInWebpanel( child, this.node, this.KBModel));
                                    Write(writer, "\r\n");
                                }
                                else 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t\t");
                                    Write(writer, ControlInfo.AttributeInWebpanel( child, this.node, this.KBModel));
                                    Write(writer, "\r\n");
                                }
                                if(Prompt) 
                                {
                                    Write(writer, "\t\t\t\t\t\t\t\t\t\t\t");
                                    Write(writer, "</TD>\r\n\t\t\t\t\t\t\t\t\t\t\t<TD>\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
                                    Write(writer, promptLists.ToHtml( child));
                                    Write(writer, "\r\n\t\t\t\t\t\t\t\t\t\t\t");
                                    Write(writer, "</TD>\r\n\t\t\t\t\t\t\t\t\t\t</TR>\r\n\t\t\t\t\t\t\t\t\t");
                                    Write(writer, Artech.Genexus.Common.Helpers.WebForm.EndTable());
                                    Write(writer, "\r\n");
                                }
                            }
                            // Closes the cell opened for this child. A first child without its own
                            // cell wrote nothing in between.
                            if( hasLabel ) {
                                Write(writer, "\t\t\t\t\t\t\t\t");
                                Write(writer, "</TD>\r\n");
                            }
                            i++;
                        }
                        // Closes the inner row, the inner table and the spanning cell opened for
                        // non-column-dependant rows.
                        if(!( coldependant )) {
                            Write(writer, "\t\t\t\t\t\t\t");
                            Write(writer, "</TR>\r\n\t\t\t\t\t\t");
                            Write(writer, Artech.Genexus.Common.Helpers.WebForm.EndTable());
                            Write(writer, "\r\n\t\t\t\t\t");
                            Write(writer, "</TD>\r\n");
                        }
                    }
                }
                else if( formChild.Name.Equals( "rectangle")) 
                {
                    // The nested caption is unique per rectangle. FormCaption "F" gives "FRec1"
                    // for the first rectangle and "FRec2" for the next.
                    string _FormCaption = this.FormCaption + "Rec" + recId;
                    recId++;
                    Write(writer, "\t\t\t\t\t\t");
                    Write(writer, "<TD ");
                    Write(writer, _colSpan);
                    Write(writer, ">\r\n\t\t\t\t\t\t\t");
                    Write(writer, PXTForm.BeginRectangle( formChild));
                    Write(writer, "\r\n\t\t\t\t\t\t\t\t");
                    Write(writer, PXTForm.BeginTable( "", GlobalParameterRequestConfig.Config.Theme( "MaximizedTable"), 0, 0, "none", 0));
                    Write(writer, "\r\n");
                    {
                        // The nested level gets this level's inputs, except that formChilds
                        // becomes the rectangle's children and FormCaption becomes the extended
                        // caption. emptyLabels, the action collections and promptLists are the
                        // same objects, so lookups and blank-label entries work across levels.
                        this.CompileParameterFormLevel();
                        if (this.m_ParameterFormLevel != null)
                        {
                            this.m_ParameterFormLevel.SetProperty("IndentLevel", this.IndentLevel);
                            this.m_ParameterFormLevel.SetProperty("node", this.node);
                            this.m_ParameterFormLevel.SetProperty("formChilds", formChild.ChildNodes);
                            this.m_ParameterFormLevel.SetProperty("vars", this.vars);
                            this.m_ParameterFormLevel.SetProperty("FormCaption", _FormCaption);
                            this.m_ParameterFormLevel.SetProperty("emptyLabels", this.emptyLabels);
                            this.m_ParameterFormLevel.SetProperty("formImageActions", this.formImageActions);
                            this.m_ParameterFormLevel.SetProperty("formActionButtons", this.formActionButtons);
                            this.m_ParameterFormLevel.SetProperty("promptLists", this.promptLists);
                            this.m_ParameterFormLevel.SetProperty("formState", this.formState);
                            this.m_ParameterFormLevel.SetProperty("KBModel", this.KBModel);
                            // The nested output goes through Render with this template's Response,
                            // and m_NewLinePending is passed by reference so the pending-newline
                            // state carries back to this level.
                            this.m_ParameterFormLevel.Render(this.Response, ref this.m_NewLinePending);
                        }
                    }
                    Write(writer, "\t\t\t\t\t\t\t\t");
                    Write(writer, Artech.Genexus.Common.Helpers.WebForm.EndTable());
                    Write(writer, "\r\n\t\t\t\t\t\t\t");
                    Write(writer, PXTForm.EndRectangle( formChild));
                    Write(writer, "\r\n\t\t\t\t\t\t");
                    Write(writer, "</TD>\r\n");
                }
                else if( formChild.Name.Equals( "columns" )) 
                {
                    Write(writer, "\t\t\t\t\t");
                    Write(writer, "<TD ");
                    Write(writer, _colSpan);
                    Write(writer, ">\r\n");
                    // ToLower makes the check case-insensitive, so "True" also selects the themed
                    // table. Any other value, including an empty one, gives a plain table.
                    if( Global.AttributeValue( formChild, "maximized").ToLower().Equals( "true")) {
                        Write(writer, "\t\t\t\t\t\t");
                        Write(writer, PXTForm.BeginTable( "", GlobalParameterRequestConfig.Config.Theme( "ViewTable"), 0, 0, "none", 0));
                        Write(writer, "\r\n");
                    }
                    else {
                        Write(writer, "\t\t\t\t\t\t");
                        Write(writer, PXTForm.BeginTable( "", "", 0, 0, "none", 0));
                        Write(writer, "\r\n");
                    }
                    Write(writer, "\t\t\t\t\t\t\t");
                    Write(writer, "<TR>\r\n");
                    foreach( XmlNode column in formChild) 
                    {
                        string _Width = "";
                        // The width value is copied verbatim into a single-quoted attribute. For
                        // example, "50%" becomes " width='50%'". An empty value writes no width.
                        if( Global.AttributeValue( column, "width") != string.Empty )
                            _Width = " width='" + Global.AttributeValue( column, "width") + "'";
                        Write(writer, "\t\t\t\t\t\t\t\t");
                        Write(writer, "<TD valign=\"top\" height='100%' ");
                        Write(writer, _Width);
                        Write(writer, ">\r\n");
                        // The caption comes from the level-wide column counter, so the third
                        // column rendered at this level gets FormCaption + "Col3".
                        string _FormCaption = this.FormCaption + "Col" + row;
                        row++;
                        if( Global.AttributeValue( column, "maximized").ToLower().Equals( "true")) {
                            Write(writer, "\t\t\t\t\t\t\t\t\t");
                            Write(writer, PXTForm.BeginTable( "", GlobalParameterRequestConfig.Config.Theme( "MaximizedTable"), 0, 0, "none", 0));
                            Write(writer, "\r\n");
                        }
                        else {
                            Write(writer, "\t\t\t\t\t\t\t\t\t");
                            Write(writer, PXTForm.BeginTable( "", "", 0, 0, "none", 0));
                            Write(writer, "\r\n");
                        }
                        {
                            // Each column recurses with its own ChildNodes as formChilds and the
                            // column caption. All other inputs are shared as they are for
                            // rectangles.
                            this.CompileParameterFormLevel();
                            if (this.m_ParameterFormLevel != null)
                            {
                                this.m_ParameterFormLevel.SetProperty("IndentLevel", this.IndentLevel);
                                this.m_ParameterFormLevel.SetProperty("node", this.node);
                                this.m_ParameterFormLevel.SetProperty("formChilds", column.ChildNodes);
                                this.m_ParameterFormLevel.SetProperty("vars", this.vars);
                                this.m_ParameterFormLevel.SetProperty("FormCaption", _FormCaption);
                                this.m_ParameterFormLevel.SetProperty("emptyLabels", this.emptyLabels);
                                this.m_ParameterFormLevel.SetProperty("formImageActions", this.formImageActions);
                                this.m_ParameterFormLevel.SetProperty("formActionButtons", this.formActionButtons);
                                this.m_ParameterFormLevel.SetProperty("promptLists", this.promptLists);
                                this.m_ParameterFormLevel.SetProperty("formState", this.formState);
                                this.m_ParameterFormLevel.SetProperty("KBModel", this.KBModel);
                                this.m_ParameterFormLevel.Render(this.Response, ref this.m_NewLinePending);
                            }
                        }
                        Write(writer, "\t\t\t\t\t\t\t\t\t");
                        Write(writer, Artech.Genexus.Common.Helpers.WebForm.EndTable());
                        Write(writer, "\r\n\t\t\t\t\t\t\t\t");
                        Write(writer, "</TD>\r\n");
                    }
                    Write(writer, "\t\t\t\t\t\t\t");
                    Write(writer, "</TR>\r\n\t\t\t\t\t\t");
                    Write(writer, Artech.Genexus.Common.Helpers.WebForm.EndTable());
                    Write(writer, "\r\n\t\t\t\t\t");
                    Write(writer, "</TD>\r\n");
                }
                else if( formChild.Name.Equals( "label" )) 
                {
                    // A top-level label is Independent when it carries descriptionData or
                    // nameData, or when both its description and name are empty. A label that is
                    // not Independent takes one attribute-class cell with the colspan. An
                    // Independent one takes a label cell without colspan followed by a data cell
                    // with the colspan.
                    bool Independent = false;
                    if( Global.AttributeValue( formChild, "descriptionData") != string.Empty || Global.AttributeValue( formChild, "nameData") != string.Empty || ( Global.NodeDescription( formChild) == string.Empty && Global.NodeName( formChild) == string.Empty ))
                        Independent = true;
                    if( !Independent ) 
                    {
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, "<TD ");
                        Write(writer, _colSpan);
                        Write(writer, " ");
                        Write(writer, "class=\"");
                        Write(writer, Global.AttributeCellClass( formChild, this.node));
                        Write(writer, "\">\r\n");
                    }
                    else 
                    {
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, "<TD class=\"");
                        Write(writer, Global.LabelCellClass( formChild, this.node));
                        Write(writer, "\">\r\n");
                    }
                    // Label text is written only when there is a description or a name. A label
                    // with both empty leaves its first cell empty.
                    if( Global.NodeDescription( formChild) != string.Empty || Global.NodeName( formChild) != string.Empty ) 
                    {
                        _TitleText = "";
                        if( Global.NodeName( formChild) == string.Empty ) 
                        {
                            _TitleText = "LabelText" + this.FormCaption + col;
                            col++;
                        }
                        else
                            _TitleText = Global.TextBlockName( formChild);
                        // A named label with an empty or whitespace description also reaches this
                        // point. It is tagged with internalName and added to emptyLabels.
                        if( Global.NodeDescription( formChild).Trim() == string.Empty ) 
                        {
                            XmlAttribute myAttribute = formChild.OwnerDocument.CreateAttribute( "internalName");
                            formChild.Attributes.Append( myAttribute);
                            myAttribute.Value = _TitleText;
                            emptyLabels.Add( formChild);
                        }
                        _TextClass = Global.LabelClass( formChild, Independent ? formChild : null, this.node);
                        Write(writer, "\t\t\t\t\t\t");
                        Write(writer, PXTForm.TextBlock( _TitleText, Global.NodeDescription( formChild), _TextClass));
                        Write(writer, "\r\n");
                    }
                    Write(writer, "\t\t\t\t\t");
                    Write(writer, "</TD>\r\n");
                    // The data cell shows descriptionData. When nameData is empty, its name comes
                    // from the counter, so a label with no text at all still gets a name such as
                    // "LabelTextF1" here.
                    if( Independent ) 
                    {
                        _TitleText = "";
                        if( Global.AttributeValue( formChild, "nameData") == string.Empty ) 
                        {
                            _TitleText = "LabelText" + this.FormCaption + col;
                            col++;
                        }
                        else
                            _TitleText = Global.TextBlockName( formChild,  Global.LabelType.LabelData);
                        _TextClass = Global.LabelDataClass( formChild, this.node);
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, "<TD ");
                        Write(writer, _colSpan);
                        Write(writer, " ");
                        Write(writer, "class=\"");
                        Write(writer, Global.AttributeCellClass( formChild, this.node));
                        Write(writer, "\">\r\n\t\t\t\t\t\t");
                        Write(writer, PXTForm.TextBlock( _TitleText, Global.AttributeValue( formChild, "descriptionData"), _TextClass));
                        Write(writer, "\r\n\t\t\t\t\t");
                        Write(writer, "</TD>\r\n");
                    }
                }
                else if( formChild.Name.Equals( "action" )) 
                {
                    // A top-level action gets an empty label cell and then an attribute cell. Both
                    // classes come from the form node alone, not from the action.
                    Write(writer, "\t\t\t\t\t");
                    Write(writer, "<TD class=\"");
                    Write(writer, Global.LabelCellClass( this.node));
                    Write(writer, "\">\r\n\t\t\t\t\t</TD>\r\n\t\t\t\t\t<TD ");
                    Write(writer, _colSpan);
                    Write(writer, " ");
                    Write(writer, "class=\"");
                    Write(writer, Global.AttributeCellClass( this.node));
                    Write(writer, "\">\r\n");
                    if( Global.AttributeValue( formChild, "controlType").Equals( "Image" )) 
                    {
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, formImageActions.GetActionByName(Global.NodeName(formChild)).ToHtml());
                        Write(writer, "\r\n");
                    }
                    else 
                    {
                        Write(writer, "\t\t\t\t\t");
                        Write(writer, formActionButtons.GetActionByName(Global.NodeName(formChild)).ToHtml());
                        Write(writer, "\r\n");
                    }
                    Write(writer, "\t\t\t\t\t");
                    Write(writer, "</TD>\r\n");
                }
                else 
                {
                    // Any other element name is rendered as a control. Its label text goes in the
                    // label cell when it has a description, and the control, with an optional
                    // prompt table, goes in the attribute cell that carries the colspan.
                    Write(writer, "\t\t\t\t\t");
                    Write(writer, "<TD class=\"");
                    Write(writer, Global.LabelCellClass( formChild, this.node));
                    Write(writer, "\">\r\n");
                    if (Global.NodeDescription( formChild) != string.Empty) 
                    {
                        _TitleText = Global.TextBlockName( formChild);
                        Write(writer, "\t\t\t\t\t\t");
                        Write(writer, PXTForm.TextBlock( _TitleText, Global.NodeDescription( formChild), Global.LabelClass( this.node)));
                        Write(writer, "\r\n");
                    }
                    Write(writer, "\t\t\t\t\t");
                    Write(writer, "</TD>\r\n\t\t\t\t\t<TD ");
                    Write(writer, _colSpan);
                    Write(writer, " ");
                    Write(writer, "class=\"");
                    Write(writer, Global.AttributeCellClass( formChild, this.node));
                    Write(writer, "\">\r\n");
                    bool Prompt = promptLists.HasPrompt( formChild);
                    if(Prompt) 
                    {
                        Write(writer, "\t\t\t\t\t\t");
                        Write(writer, PXTForm.BeginTable( "", "", 0, 0, "", 0));
                        Write(writer, "\r\n\t\t\t\t\t\t\t");
                        Write(writer, "<TR>\r\n\t\t\t\t\t\t\t\t<TD>\r\n");
                    }
                    // As in rows, only "variable" uses VariableInWebpanel, and every other name is
                    // rendered as an attribute.
                    if( formChild.Name.Equals( "variable" ) ) 
                    {
                        Write(writer, "\t\t\t\t\t\t\t\t\t");
                        Write(writer, ControlInfo.VariableInWebpanel( formChild, this.node, this.KBModel));
                        Write(writer, "\r\n");
                    }
                    else 
                    {
                        Write(writer, "\t\t\t\t\t\t\t\t\t");
                        Write(writer, ControlInfo.AttributeInWebpanel( formChild, this.node, this.KBModel));
                        Write(writer, "\r\n");
                    }
                    if(Prompt) 
                    {
                        Write(writer, "\t\t\t\t\t\t\t\t");
                        Write(writer, "</TD>\r\n\t\t\t\t\t\t\t\t<TD>\r\n\t\t\t\t\t\t\t\t\t");
                        Write(writer, promptLists.ToHtml( formChild));
                        Write(writer, "\t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t\t");
                        Write(writer, "</TD>\t\t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t</TR>\r\n\t\t\t\t\t\t");
                        Write(writer, Artech.Genexus.Common.Helpers.WebForm.EndTable());
                        Write(writer, "\r\n");
                    }
                    Write(writer, "\t\t\t\t\t");
                    Write(writer, "</TD>\r\n");
                }
                // Closes the TR opened for this child, so every child yields exactly one TR at
                // this level.
                Write(writer, "\t\t\t\t");
                Write(writer, "</TR>\r\n");
            }
        }

        /// <summary>
        /// Does nothing, so there is nothing to release after rendering.
        /// </summary>
        public virtual void DisposeDomain()
        {
        }

        /// <summary>
        /// Declares the ten input keys with their types. The strings must match the keys used by
        /// the typed properties and by the SetProperty calls for nested levels. Only FormCaption
        /// gets a value, "", so generated names without a caption look like "LabelText1".
        /// </summary>
        private static PropertyTable CreatePropertiesTable()
        {
            PropertyTable table = new PropertyTable();
            PropertySpec spec = new PropertySpec("node", typeof(XmlNode), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("formChilds", typeof(XmlNodeList), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("vars", typeof(ObjectVariables), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("FormCaption", typeof(string), "", "");
            table.Properties.Add(spec);
            table["FormCaption"] = "";
            spec = new PropertySpec("emptyLabels", typeof(ArrayList), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("formImageActions", typeof(ImageActions), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("formActionButtons", typeof(ActionButtons), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("promptLists", typeof(PromptLists), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("formState", typeof(FormState), "", "");
            table.Properties.Add(spec);
            spec = new PropertySpec("KBModel", typeof(KBModel), "", "");
            table.Properties.Add(spec);
            return table;
        }
    }
}
