/*
 * Holds one parent-to-child link for a hierarchical map type control and renders it as an
 * addRelationship call on that control. Setting parentType or childType also stores the matching
 * script constant name from GMapType.getType. Those private strings have no other writer. With the
 * parameterless constructor they stay null until both types are assigned, and until then ToString
 * returns an empty string.
 */
using System;
using Subgurim.Helpers;
using Subgurim.Web;

namespace Subgurim.Controles
{
    /// <summary>
    /// Description of GHierarchicalMapTypeControlRelation.
    /// </summary>
    /// 

    [Serializable]
    public class GHierarchicalMapTypeControlRelation
    {
        private GMapType.GTypes _parentType;
        private string _stringParentType;

        private GMapType.GTypes _childType;
        private string _stringChildType;

        private string _childText;
        private bool _isDefault;

        public GMapType.GTypes parentType
        {
            get { return _parentType; }
            // Setting the enum also updates the cached name, so the two never drift apart; the
            // name is what gets rendered.
            set { _parentType = value; stringParentType = GMapType.getType(value); }
        }

        private string stringParentType
        {
            get { return _stringParentType; }
            set { _stringParentType = value; }
        }

        public GMapType.GTypes childType
        {
            get { return _childType; }
            // Same pairing as parentType: the child's script name is cached whenever the enum is
            // set.
            set { _childType = value; stringChildType = GMapType.getType(value); }
        }

        private string stringChildType
        {
            get { return _stringChildType; }
            set { _stringChildType = value; }
        }

        public string childText
        {
            get { return this._childText; }
            set { this._childText = value; }
        }

        public bool isDefault
        {
            get { return this._isDefault; }
            set { this._isDefault = value; }
        }

        /// <summary>
        /// It leaves both type names null, so ToString produces nothing until both parentType and
        /// childType are assigned.
        /// </summary>
        public GHierarchicalMapTypeControlRelation()
        {
        }

        public GHierarchicalMapTypeControlRelation(GMapType.GTypes parentType, GMapType.GTypes childType)
        {
            this.parentType = parentType;
            this.childType = childType;
        }

        public GHierarchicalMapTypeControlRelation(GMapType.GTypes parentType, GMapType.GTypes childType, string childText)
            : this(parentType, childType)
        {
            this.childText = childText;
        }

        public GHierarchicalMapTypeControlRelation(GMapType.GTypes parentType, GMapType.GTypes childType, string childText, bool isDefault)
            : this(parentType, childType, childText)
        {
            this.isDefault = isDefault;
        }


        public string ToString(string source)
        {
            // Both names are required; if either is missing, the relation contributes no script at
            // all.
            if (string.IsNullOrEmpty(stringParentType) || string.IsNullOrEmpty(stringChildType))
            {
                return string.Empty;
            }

            AdvancedCollection ac = new AdvancedCollection();
            // Only the separator is set, so the items are joined by commas without enclosing
            // brackets; the parentheses come from the format string below.
            ac.NameValuesSeparator = ",";
            ac.Add(stringParentType);
            ac.Add(stringChildType);

            if (!string.IsNullOrEmpty(this.childText) || isDefault)
            {
                // childText is wrapped in single quotes so it reaches the script as a string
                // literal; a default relation without text keeps its place as ''.
                ac.Add(string.Format("'{0}'", this.childText));
            }

            // "true" is appended only when the relation is the default; any other relation omits
            // this argument.
            if (isDefault)
            {
                ac.Add("true");
            }

            // With parent name P, child name C, text "Labels" and isDefault true on control "h",
            // the output is h.addRelationship(P,C,'Labels',true);
            return string.Format("{0}.addRelationship({1});", source, ac);
        }

    }

}
