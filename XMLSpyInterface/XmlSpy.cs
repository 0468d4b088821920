/*
 * Wraps late-bound COM automation calls: each method takes a Type and a target object and calls
 * InvokeMember by name, either invoking a method with boxed arguments or reading a property.
 * Objects returned by one call, such as documents, nodes or views, are passed back in as the
 * target of later calls. XMLSpyDataNode builds on GetFirstChild, GetNextChild and Name to walk a
 * node's children, so it relies on the target keeping its child cursor between those calls.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace XMLSpyInterface
{
	/// <summary>
	/// Summary description for XmlSpy.
	/// </summary>
	public class XmlSpy : System.ComponentModel.Component
	{
		public XmlSpy(System.ComponentModel.IContainer container)
		{
			// Registering with the container lets the container dispose this component along with
			// its other members.
			container.Add(this);
		}

		public XmlSpy()
		{
		}

		public void ShowApplication(Type XmlSpyType, object XmlSpyObject, bool Arg)
		{
			object[] p = new object[1];
			p[0] = Arg;
			XmlSpyType.InvokeMember("ShowApplication", BindingFlags.InvokeMethod,null,XmlSpyObject,p);
		}

		public object Documents(Type XmlSpyType, object XmlSpyObject) 
		{
			// Property getters pass null arguments and hand back the raw object, which the caller
			// owns and can pass on as a later target.
			object Result = XmlSpyType.InvokeMember("Documents", BindingFlags.GetProperty | BindingFlags.Public,null,XmlSpyObject,null);
			return Result;
		}

		public object OpenFile(Type XmlSpyType, object XmlSpyObject,String filename)
		{
			object[] p=new object[2];
			p[0]=filename;
			// The second argument is always false, so callers cannot choose it.
			p[1]=false;
			object Result;
			Result = XmlSpyType.InvokeMember("OpenFile", BindingFlags.InvokeMethod,null,XmlSpyObject,p);
			return Result;	
		}

		public void SwitchViewMode(Type XmlSpyType, object XmlSpyObject, int Arg)
		{
			object[] p = new object[1];
			p[0] = Arg;
			XmlSpyType.InvokeMember("SwitchViewMode", BindingFlags.InvokeMethod,null,XmlSpyObject,p);	
		}

		public object RootElement(Type XmlSpyType,object XmlSpyObject)
		{
			object Result = XmlSpyType.InvokeMember("RootElement", BindingFlags.GetProperty | BindingFlags.Public,null,XmlSpyObject,null);
			return Result;
		}

		public object GetFirstChild(Type XmlSpyType,object XmlSpyObject, int Arg)
		{
			object[] p= new object[1];
			p[0]=Arg;
			object Result;
			Result = XmlSpyType.InvokeMember("GetFirstChild", BindingFlags.InvokeMethod,null,XmlSpyObject,p);
			return Result;	
		}

		public string Name(Type XmlSpyType,object XmlSpyObject)
		{
			string Result;
			// The cast throws InvalidCastException if the property yields a non-string value.
			Result = (string)XmlSpyType.InvokeMember("Name", BindingFlags.GetProperty | BindingFlags.Public,null,XmlSpyObject, null);
			return Result;
		}

		public object GetNextChild(Type XmlSpyType,object XmlSpyObject)
		{
			object Result = XmlSpyType.InvokeMember("GetNextChild", BindingFlags.InvokeMethod,null,XmlSpyObject,null);
			return Result;
		}

		public object GridView(Type XmlSpyType,object XmlSpyObject)
		{
			object Result = XmlSpyType.InvokeMember("GridView", BindingFlags.GetProperty | BindingFlags.Public,null,XmlSpyObject,null);
			return Result;
		}

		public void SetFocus(Type XmlSpyType,object XmlSpyObject,object Arg)
		{
			object[] p = new object[1];			
			p[0] = Arg;
			XmlSpyType.InvokeMember("SetFocus", BindingFlags.InvokeMethod,null,XmlSpyObject,p);	
		}

		public void SetActiveDocument(Type XmlSpyType,object XmlSpyObject)
		{
			XmlSpyType.InvokeMember("SetActiveDocument", BindingFlags.InvokeMethod,null,XmlSpyObject,null);	
		}

		public object Title(Type XmlSpyType,object XmlSpyObject)
		{
			object Result = XmlSpyType.InvokeMember("Title", BindingFlags.GetProperty | BindingFlags.Public,null,XmlSpyObject,null);
			return Result;
		}

		public object Close(Type XmlSpyType,object XmlSpyObject,bool Arg)
		{
			object[] p = new object[1];	
			p[0]=Arg;
			object Result;
			Result = XmlSpyType.InvokeMember("Close", BindingFlags.InvokeMethod,null,XmlSpyObject,p);
			return Result;
		}

		public void Quit(Type XmlSpyType,object XmlSpyObject)
		{	
			XmlSpyType.InvokeMember("Quit", BindingFlags.InvokeMethod,null,XmlSpyObject,null);
		}

		public object XMLSpyDataNode(Type XMLSpyAppliType,Type XMLSpyDocType,object node,String element,int sibPos)
		{
			int count = 1;
			object newnode=null;
			// GetFirstChild gets 4 for a positional search and 5 when sibPos is -1, which accepts
			// the first child with a matching name.
			int Item=4;
			if (sibPos==-1)
				Item=5;

			// Positions count every child, not only same-named ones: with children a, b, c,
			// element "b" and sibPos 2, b is returned at count 2, while element "c" with sibPos 2
			// finds no match.
			newnode= GetFirstChild(XMLSpyDocType,node,Item);
			// A node with no children is a miss.
			if (newnode==null)
				return node;
			string nodename = Name(XMLSpyAppliType,newnode);
			if ((nodename==element && sibPos==count) ||
				(nodename==element && sibPos==-1))
				return newnode;
			else
			{
				do
				{
					// Each non-matching child is released before the next is fetched, while a
					// matched child is returned unreleased for the caller to own.
					Marshal.ReleaseComObject(newnode);
					newnode=GetNextChild(XMLSpyDocType,node);					
					if (newnode!=null)
					{
						count++;
						nodename = Name(XMLSpyAppliType,newnode);
						if ((nodename==element && count==sibPos) ||
							(nodename==element && sibPos==-1))
							return newnode;
					}							
				}
				while (newnode!=null);
			}
			// A miss returns the parent node itself, so callers detect failure by comparing the
			// result with the node they passed in.
			return node;
		}
	}
}
