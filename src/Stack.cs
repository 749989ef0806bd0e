/*
 * A singly linked last-in-first-out stack: first is the top, and N counts the nodes. pop on an
 * empty stack returns default(Item), null for reference types, instead of throwing. toArrayList
 * copies the items from top to bottom.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stack<Item>
{
    private Node first; // top of stack
    private int N;      // size of the stack

    // helper linked list class
    private class Node
    {
        public Item item;
        public Node next;
    }

   public Stack()
    {
        
    }

    public bool isEmpty()
    {
        return first == null;
    }

    public int size()
    {
        return N;
    }

    /// <summary>
    /// Puts the new node in front of the old top, so push takes constant time.
    /// </summary>
    public void push(Item item)
    {
        Node oldfirst = first;
        first = new Node();
        first.item = item;
        first.next = oldfirst;
        N++;
    }

    public Item pop()
    {
        if (first != null) { 
            Item item = first.item;
            first = first.next;
            N--;
            return item;
        }
        else
        {
            return default(Item);
        }
    }

    /// <summary>
    /// Example: push a, b, c gives [c, b, a]; an empty stack gives an empty list.
    /// </summary>
    public List<Item> toArrayList()
    {
        List<Item> array = new List<Item>();
        if (first != null) {
            Node n = first;
            Item item = first.item;
            while (n!=null) { 
                array.Add(item);
                n = n.next;
                if(n!=null){
                    item = n.item;
                }
            }
        }
        return array;
    }
    
}
