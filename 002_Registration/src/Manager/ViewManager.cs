/*
 * Builds view objects on request from their type. GetView compares the requested type with eight
 * known view classes in turn and constructs the first match, so each matching call returns a new
 * instance.
 */
using System;
using System.Collections.Generic;
using Registration.View;

namespace Registration.Manager
{
    class ViewManager
    {
        private Dictionary<Type, ViewBase> Views = new Dictionary<Type, ViewBase>();  	

        public ViewManager()
        {
        
        }


        /// <summary>
        /// Matching uses Type.Equals, so only the exact class counts: a subclass of ProfileView or
        /// any other type returns null, and a null t throws NullReferenceException at the first
        /// comparison. For example, GetView(typeof(UserAdmin)) fails the ProfileView test and
        /// returns a new UserAdmin.
        /// </summary>
        public virtual ViewBase GetView(Type t)
        {
            ViewBase view = null;

            if (t.Equals(typeof(ProfileView)) == true)
            {
                // Create Our New View
                view = new ProfileView();
            }
            else
                if (t.Equals(typeof(UserAdmin)) == true)
                {
                    // Create Our New View
                    view = new UserAdmin();
                }
                else
                    if (t.Equals(typeof(ManageAdminUserView)) == true)
                    {
                        // Create Our New View
                        view = new ManageAdminUserView();
                    }
                    else
                        if (t.Equals(typeof(ValidationLogView)) == true)
                        {
                            // Create Our New View
                            view = new ValidationLogView();
                        }
                        else
                            if (t.Equals(typeof(DatabaseManager)) == true)
                            {
                                // Create Our New View
                                view = new DatabaseManager();
                            }
                            else
                                if (t.Equals(typeof(ManageUsersAndPermissionView)) == true)
                                {
                                    // Create Our New View
                                    view = new ManageUsersAndPermissionView();
                                }
                                else
                                    if (t.Equals(typeof(LicensesAssigned)) == true)
                                    {
                                        // Create Our New View
                                        view = new LicensesAssigned();
                                    }
                                    else
                                        if (t.Equals(typeof(LicenseDetailView)) == true)
                                        {
                                            // Create Our New View
                                            view = new LicenseDetailView();
                                        }


            // Callers must handle null, which means the type matched none of the eight branches.
            return view;
        }
    }
}
