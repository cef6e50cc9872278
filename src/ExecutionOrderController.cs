using UnityEngine;
using System.Collections.Generic;   // needed for List

// this class allows controlling the order
// on which Update functions of other objects are executed.
// these objects must have the 
// ExecutionOrderBehaviour script attached to the objects
public class ExecutionOrderController : MonoBehaviour{
    // a list of behaviours which need to be executed
    public List<ExecutionOrderBehaviour> behaviours = new List<ExecutionOrderBehaviour>();

    // this function is used to register behaviours to the list
    public void Register(ExecutionOrderBehaviour behaviour){
        // Contains stops re-adding on repeated OnEnable; a behaviour stays listed once disabled
        // or destroyed, and the loops below pass it over.
        if( !behaviours.Contains(behaviour) ){
            behaviours.Add (behaviour);
            // Re-sorting on each add keeps the list in priority order.
            behaviours.Sort();
        }
    }

    void Update () {
        // Skips the whole frame while paused or at zero delta, so custom updates never see dt = 0.
        if( (Time.deltaTime == 0) || (Time.timeScale == 0) ) return;

        // Order is ascending priority from the sorted list.
        foreach( ExecutionOrderBehaviour e in behaviours){
            if( e != null && e.enabled ) e.UpdateCustom();
        }
    }

    void LateUpdate () {
        if( (Time.deltaTime == 0) || (Time.timeScale == 0) ) return;

        foreach( ExecutionOrderBehaviour e in behaviours){
            if( e != null && e.enabled ) e.LateUpdateCustom();
        }
    }
}
