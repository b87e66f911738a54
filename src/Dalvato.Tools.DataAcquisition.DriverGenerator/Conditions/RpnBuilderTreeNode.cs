using System;
using System.Collections.Generic;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Conditions
{
    /// <summary>
    /// Node of the priority tree that orders parsed tokens before they are written out in postfix
    /// order.
    /// </summary>
    public class RpnBuilderTreeNode
    {
        protected RpnBuilderTreeNode _parent;
        protected List<RpnBuilderTreeNode> _sons;
        protected int _numberOfSons;
        protected RpnItem _rpnItem;
        protected int _priority;
        protected string _descriptor;

        /// <summary>
        /// A null builder item gives a leaf with no sons, priority 0 and no postfix item.
        /// </summary>
        public RpnBuilderTreeNode(RpnBuilderItem masterBuilderItem)
        {
            _parent = null;
            _sons = new List<RpnBuilderTreeNode>();
            if (masterBuilderItem != null)
            {
                _numberOfSons = masterBuilderItem.NumberOfSons;
                _priority = masterBuilderItem.Priority;
                _rpnItem = masterBuilderItem.GetRpnItem();
            }
            else
            {
                _numberOfSons = 0;
                _priority = 0;
                _rpnItem = null;
            }
        }

        // P R O P E R T I E S
        // ===================

        public RpnBuilderTreeNode Parent 
        { 
            get { return _parent; }
            set { _parent = value; }
        }

        public int NumberOfSons
        {
            get { return _numberOfSons; }
            set { _numberOfSons = value; }
        }

        public RpnItem RpnItem
        {
            get { return _rpnItem; }
            set { _rpnItem = value; }
        }

        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public string Descriptor
        {
            get { return _descriptor; }
            set { _descriptor = value; }
        }

        // M E T H O D S
        // =============

        /* Lo stesso nodo assorbe la funzione node solo se quest'ultimo ha priorita' maggiore
         */
        public void InsertNode(RpnBuilderTreeNode node)
        {
            // quanti figli posso ancora inserire ?
        	if (_sons.Count < _numberOfSons)
	        {
                // Free son slots are filled left to right before any reordering by priority
                // happens.
                _sons.Add(node);
                node.Parent = this;
                return;
        	}

            // Non ha piu' figli e non ne puo' inserire
	        if (_numberOfSons == 0)
	        {
                // A node with no free slots gets one error son, so Validate later fails and the
                // parse is rejected.
                _numberOfSons = 1;
                this.InsertNode(new RpnBuilderTreeNodeSyntaxErrorDetected(0));
		        return;
        	}
            
            // Questo nodo ha gia' il numero massimo di figli
            RpnBuilderTreeNode lastSon = _sons[_numberOfSons - 1];
        	// A higher-priority node replaces the last son and takes it as its own first son. For
        	// example, with a priority 20 node whose last son has priority 10, a new node of
        	// priority 25 goes between them.
        	if (node.Priority > lastSon.Priority)
	        {
                // Il nuovo nodo ha piu priorita' dell'ultimo figlio.
                // Lo faccio praticamente mettere in mezzo.
                // e l'ultimo fiilo diventa un suo figlio
                node.InsertNode(lastSon);
                _sons[_numberOfSons - 1] = node;
                node.Parent = this;
        	}
        	else // in questo caso provo a inserirlo nel figlio.
        	{
        	    // An equal or lower priority sends the node down into the last son, so it binds
        	    // more tightly there.
        	    lastSon.InsertNode(node);
	        }
        }

        public bool BuildExpression(ECondition expression)
        {
            // A node that is missing sons adds nothing and makes the whole build fail.
            if (_sons.Count != _numberOfSons) // ci sono dei buchi nell'albero
            {
                return false;
            }

            // se i figli per costruirsi fanno errori builderOk diventa false 
            bool builderOk = true; 
            for (int sonIdx = 0; sonIdx < _numberOfSons; sonIdx++)
            {
                // Sons are built first and the result is ANDed, so one failing son still lets the
                // others run while the overall result stays false.
                builderOk &= _sons[sonIdx].BuildExpression(expression);
            }

            // se non ci sono piu' buchi e i figli non hanno dato errori posso costruire questo nodo.
            if (_rpnItem != null)
            {
                // The item is added after its sons, which gives postfix order.
                expression.AddRpnItem(_rpnItem);
                EngineLog.AddMessage(EngineLogClass.MANAGED_KEYWORD, _descriptor);
            }
            return builderOk;
        }

        public int NodeCount()
        {
            int sonsCount = 0;
            for (int sonIdx = 0; sonIdx < _sons.Count; sonIdx++)
                sonsCount += _sons[sonIdx].NodeCount();
            // The count includes this node.
            return ++sonsCount;
        }
        
        /// <summary>
        /// Checks that the tree is complete: it has no error nodes and every node has exactly its
        /// declared number of sons.
        /// </summary>
        public bool Validate()
        {
            // il nodo e' la pura base prima di inserire in un nodo: e' un syntax errore.
            if (this.GetType() == typeof(RpnBuilderTreeNodeSyntaxErrorDetected))
                return false;

            // il numero di figli deve essere quello corretto
            if (_numberOfSons != _sons.Count)
                return false;
            // ciascun figlio deve essere valido
            for (int sonIdx = 0; sonIdx < _sons.Count; sonIdx++)
            {
                if (!_sons[sonIdx].Validate())
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Placeholder for a syntax error. Maximum priority means later nodes are always pushed beneath
    /// it, and Validate rejects it by its type.
    /// </summary>
    public class RpnBuilderTreeNodeSyntaxErrorDetected : RpnBuilderTreeNode
    {
        public RpnBuilderTreeNodeSyntaxErrorDetected(int numberOfSons = 0)
            : base(null)
        {
            Descriptor = "";
            NumberOfSons = numberOfSons;
            Priority = Int32.MaxValue;
            RpnItem = null;
        }
    }

    /// <summary>
    /// Root with maximum priority and one slot, so the first inserted node fills the slot and later
    /// ones descend into it.
    /// </summary>
    public class RpnBuilderTreeRootNode : RpnBuilderTreeNode
    {
        public RpnBuilderTreeRootNode()
            : base(null)
        {
            Priority = Int32.MaxValue;
            NumberOfSons = 1;
            RpnItem = null;
        }
    }
}
