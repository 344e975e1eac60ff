/*
 * An empty subclass of DDFSM that adds no members or behavior of its own.
 */
using UnityEngine;

public class DDEntityFSM : DDFSM {
    
}
