/*
 * Generates script that creates a hierarchical map type control, optionally clears its
 * relationships, adds each parent-child relation and attaches the control to a map. The relations
 * live in a list. Each one renders itself against this control's ID, so all statements refer to
 * one variable. The order of output is fixed: declaration, optional clearRelationships,
 * addRelationship calls, then addControl.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Subgurim.Web;

namespace Subgurim.Controles
{
    /// <summary>
    /// Description of GHierarchicalMapTypeControl.
    /// </summary>
    /// 

    [Serializable]
    public class GHierarchicalMapTypeControl
    {
        /// <summary>
        /// An empty _ID means "not yet generated"; the getter fills it once with a unique value and
        /// keeps it, so every emitted statement shares the same variable name.
        /// </summary>
        private string _ID = string.Empty;
        private bool _clearPreviousRelationShips;
        private List<GHierarchicalMapTypeControlRelation> _hierarchicalMapTypeControlRelations = new List<GHierarchicalMapTypeControlRelation>();

        public string ID
        {
            get
            {
                if (string.IsNullOrEmpty(this._ID))
                {
                    this._ID = "hierarchicalMapTypeControl_" + GMapHelper.GUniqueID;
                }
                return this._ID;
            }
            set { _ID = value; }
        }

        public bool clearPreviousRelationShips
        {
            get { return this._clearPreviousRelationShips; }
            set { this._clearPreviousRelationShips = value; }
        }

        public List<GHierarchicalMapTypeControlRelation> hierarchicalMapTypeControlRelations
        {
            get { return this._hierarchicalMapTypeControlRelations; }
            set { this._hierarchicalMapTypeControlRelations = value; }
        }

        public GHierarchicalMapTypeControl()
        {

        }

        /// <summary>
        /// It chains to the params constructor first, so the relations are added before the flag is
        /// set.
        /// </summary>
        public GHierarchicalMapTypeControl(bool clearPreviousRelationShips, params GHierarchicalMapTypeControlRelation[] relations)
            : this(relations)
        {
            this.clearPreviousRelationShips = clearPreviousRelationShips;
        }

        public GHierarchicalMapTypeControl(bool clearPreviousRelationShips)
        {
            this.clearPreviousRelationShips = clearPreviousRelationShips;
        }

        /// <summary>
        /// Calling with no relations gives an empty array and an empty list. A null array throws
        /// NullReferenceException in the loop.
        /// </summary>
        public GHierarchicalMapTypeControl(params GHierarchicalMapTypeControlRelation[] relations)
        {

            foreach (GHierarchicalMapTypeControlRelation r in relations)
            {
                hierarchicalMapTypeControlRelations.Add(r);
            }


        }

        public string ToString(string source)
        {
            StringBuilder response = new StringBuilder();
            response.AppendFormat("var {0} = new GHierarchicalMapTypeControl();", this.ID);

            if (this.clearPreviousRelationShips)
            {
                // clearRelationships is emitted right after the control is created and before any
                // addRelationship, so it cannot remove the relations this method adds.
                response.AppendFormat("{0}.clearRelationships();", this.ID);
            }

            foreach (GHierarchicalMapTypeControlRelation r in this.hierarchicalMapTypeControlRelations)
            {
                // A relation whose parent or child type is unset renders as an empty string and
                // adds nothing.
                response.Append(r.ToString(this.ID));
            }


            // With map "m" and ID "h", one call yields "var h = new
            // GHierarchicalMapTypeControl();", then the relation calls, then "m.addControl(h);".
            response.AppendFormat("{0}.addControl({1});", source, this.ID);

            return response.ToString();
        }

    }

}
