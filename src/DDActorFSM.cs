/*
 * An empty subclass of DDEntityFSM that adds no members or behavior of its own.
 */
using UnityEngine;

public class DDActorFSM : DDEntityFSM {

}
