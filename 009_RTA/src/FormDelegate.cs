/*
 * Declares FormDelegate, a delegate that takes no arguments and returns nothing.
 */
namespace RTA; 
public delegate void FormDelegate();
