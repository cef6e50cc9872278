using UnityEngine;
using System;	// needed for IComparable

// this class is used as a base class for all behaviours
// that need to be controlled by an execution order controller
public class ExecutionOrderBehaviour : MonoBehaviour, IComparable<ExecutionOrderBehaviour> {
    // public access to the execution priority
    public int priority;

    // this function is called to register an object to
    // the execution order controller
    void OnEnable(){
        // find the ExecutionOrderController in the same gameObject
        ExecutionOrderController controller;
        // The controller must sit on the same GameObject; if it is missing this throws on enable.
        controller = GetComponent<ExecutionOrderController>();

        // register itself to the controller
        controller.Register(this);
    }

    // this function allows ExecutionOrderController to compare
    // two ExecutionOrderBehaviours by their set priority
    public int CompareTo(ExecutionOrderBehaviour other){
        // Lower priority sorts first and so runs earlier.
        return priority.CompareTo(other.priority);
    }
    
    // these function are used to override Update and LateUpdate
    // functions of normal MonoBehaviours
    public virtual void UpdateCustom() {}
    /// <summary>
    /// Called by the controller instead of LateUpdate, after every UpdateCustom of the frame.
    /// </summary>
    public virtual void LateUpdateCustom() {}

}
