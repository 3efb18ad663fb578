/*
 * Declares the contract for listing, adding and deleting photo entry data models by Guid.
 */
using System;
using System.Collections.Generic;

namespace ZendaLio.Phone.Photo365.DataModel.Repositories
{
    public interface IPhotoEntryRepository
    {
        List<PhotoEntryDataModel> GetAll();
        void Add(PhotoEntryDataModel item);
        void Delete(Guid id);
    }
}
