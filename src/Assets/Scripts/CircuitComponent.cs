/*
 * One node per hex in a team's circuit graph. Parents and children link to neighbouring nodes, and
 * Update redraws one bar from this hex toward each child whenever the number of children changes.
 * The team is read once in Awake from the HexComponent on the same object, so the hex must be
 * owned before the component is added.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircuitComponent : MonoBehaviour
{
		List<CircuitComponent> parents;
		List<CircuitComponent> children;
		List<GameObject> circuitModels;
		int lastChildCount;

		Team team;

		void Awake ()
		{
				parents = new List<CircuitComponent> ();	
				children = new List<CircuitComponent> ();	
				circuitModels = new List<GameObject> ();
				// -1 forces a rebuild on the first Update. Only a change in count triggers one, so
				// swapping one child for another keeps the old bars.
				lastChildCount = -1;
				team = gameObject.GetComponent<HexComponent>().Owner;
		}
		
		private void CreateCircuitModels ()
		{
				ClearModels ();
				circuitModels.Clear ();

				for (int i = 0; i < children.Count; i++) {
						CircuitComponent child = children [i];
						GameObject circuit = GameObject.CreatePrimitive (PrimitiveType.Cube);
						circuitModels.Add (circuit);
						circuit.transform.parent = transform;
						circuit.transform.localScale = new Vector3 (Mathf.Sqrt (3), 0.125f, 0.2f);
						// The bar is sqrt(3) long and shifted half that along local x, so it runs
						// outward from the hex centre before it is turned.
						circuit.transform.localPosition = new Vector3 (Mathf.Sqrt (3) / 2, 0.25f, 0);
					circuit.GetComponent<Renderer>().material.color = team.CircuitColor;
						float angle = Vector3.Angle (transform.right, child.transform.position - transform.position);
						// Vector3.Angle is unsigned (0 to 180), so for a child on the positive-z
						// side it becomes 360 minus the angle; for example, 60 becomes 300.
						if ((child.transform.position - transform.position).z > 0) {
								angle += (180 - angle) * 2;
						}
						circuit.transform.RotateAround (transform.position, transform.up, angle);
				}
		}

		public void Update ()
		{
				if (lastChildCount != children.Count) 
				{
					CreateCircuitModels ();
					lastChildCount = children.Count;
				}

		}

		public void ClearModels ()
		{
				for (int i = 0; i < circuitModels.Count; i++) {
						GameObject.Destroy (circuitModels [i]);
				}
		}

		public List<CircuitComponent> Parents {
				get {
						return parents;
				}
				set {
						parents = value;
				}
		}

		public List<CircuitComponent> Children {
				get {
						return children;
				}
				set {
						// Copies into the existing list, unlike Parents, which replaces the
						// reference.
						children.Clear();
						children.AddRange(value);
				}
		}

		public bool IsJunction {
				get {
						return parents.Count != 1 || children.Count != 1;
				}
		}
		
		public bool IsLeafNode {
				get {
						return children.Count == 0;
				}
		}
		
		public bool IsOrphanNode {
				get {
						return parents.Count == 0;
				}
		}
}
